/*
 * Declares the serializable records for the device settings that are saved to a file. AppSaveObj
 * wraps one SettingObj together with name and version strings, and SettingObj holds a DipSetObj
 * record per DIP in DS_ARY. The file also declares a WAV header record, a three-state stop-request
 * value, a result-code constant, and a delegate type for handing over received text. Because
 * SettingObj and DipSetObj are structs with array fields, copying one copies only the array
 * references. A change made to an element through either copy therefore shows up in both.
 */
using System;

namespace VX80App
{
    /// <summary>
    /// 2013/4/5 設定値格納構造体（.vxa ファイルに保存）
    /// </summary>
    [Serializable]
    public struct SettingObj
    {
        public bool ATE;
        public bool ATP_ATT;
        public byte ATS2;
        public byte ATS3;
        public byte ATS4;
        public byte ATS5;
        public byte ATS9;
        public byte ATS10;
        public byte ATS12;
        public byte ATS25;
        public byte ATS30;
        public byte ATS38;
        public byte ATS39;
        public byte ATS40;
        public byte ATS41;
        public bool AT_C;
        public bool AT_D;
        public byte AT_K;
        public bool AT_S;
        public UInt16 AT_P0;
        public UInt16 AT_P1;
        public byte AT_T0;
        public byte AT_T1;
        public byte AT_CLS;
        public byte AT_SPK0;
        public byte AT_SPK1;
        public byte AT_TC0;
        public byte AT_TC1;
        public byte AT_TG0;
        public byte AT_TG1;
        public UInt16 AT_TL;
        public string[] DTMF_ARY;
        public UInt16[] E_ARY;
        public UInt16[] F_ARY;
        public UInt16[] I_ARY;
        public UInt16[] L_ARY;
        public UInt16[] O_ARY;
        public byte[] DAMMY_ARY;
        /// <summary>
        /// The per-DIP records; the form lists DIP 0 to DIP 15.
        /// </summary>
        public DipSetObj[] DS_ARY;
    }

    /// <summary>
    /// 2013/4/5 ディップスイッチ用格納構造体
    /// </summary>
    [Serializable]
    public struct DipSetObj
    {
        /// <summary>
        /// In the form, the !V page builds two-item combos for VC, VD, VM, VP, VQ and VR and a
        /// 16-item combo for VF, which matches the bool and byte types here.
        /// </summary>
        public bool AT_VC;
        public bool AT_VD;
        public byte AT_VF;
        public bool AT_VM;
        public bool AT_VP;
        public bool AT_VQ;
        public bool AT_VR;
        /// <summary>
        /// Each of these arrays has a page of 32 controls per DIP in the form. SA, SB, X, Y and Z
        /// use 0–255 number boxes, SE and SF use 16-item combos, and SS and ST use two-item combos.
        /// </summary>
        public byte[] SA_ARY;
        public byte[] SB_ARY;
        public byte[] SE_ARY;
        public byte[] SF_ARY;
        public bool[] SS_ARY;
        public bool[] ST_ARY;
        public byte[] X_ARY;
        public byte[] Y_ARY;
        public byte[] Z_ARY;
        public byte[] DAMMY_ARY;
    }

    /// <summary>
    /// 保存ファイルの中身
    /// </summary>
    [Serializable]
    public class AppSaveObj
    {
        public string sv_sAppName;
        /// <summary>
        /// Held by value, so assigning sv_setObj copies the struct but still shares its arrays.
        /// </summary>
        public SettingObj sv_setObj;
        public string sv_sTK1230Ver;
        public string sv_sAppVer;
    }

    /// <summary>
    /// WAVファイルのヘッダ情報
    /// </summary>
    public struct WaveHeaderObj
    {
        public string riffHeader;
        public int fileSize;
        public string waveHeader;
        public string fmtChank;
        public int fmtChankSize;
        public short formatID;
        public short channel;
        public int sampleRate;
        public int bytePerSec;
        public short blockSize;
        public short bitPerSample;
        public string dataChank;
        public int dataChankSize;
        public int PlayTimeMs;
    }

    /// <summary>
    /// 中止要求の状態
    /// </summary>
    public enum StopReqStat
    {
        /// <summary>
        /// The stop button only ever sets On.
        /// </summary>
        Off,
        Waiting,
        On
    }

    /// <summary>
    /// 早期終了する結果コード（AppOrg.CD1230_* のビット和）
    /// </summary>
    public static class OverResults
    {
        /// <summary>
        /// Zero means no flag bits are set, so no result code ends processing early.
        /// </summary>
        public const int NOT_OVER = 0;
    }

    /// <summary>
    /// Matches a method that takes one received string, so an instance can be passed to
    /// Control.Invoke to run that method on the UI thread.
    /// </summary>
    delegate void AddRecievedDataDelegate(string data);
}
