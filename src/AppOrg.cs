/*
 * Holds the application's shared constants and helpers: file-association strings, registry value
 * names, device response strings with parallel integer codes, and the update check run at startup.
 * ChkNewVerLocal reads a version file from a shared path and compares it with the running
 * assembly's version. If the shared version is newer, it may launch an installer and return true
 * so that Main skips the main window. NewInitSetObj and NewInitDipSetObj build fully populated
 * setting objects through the GetInit*Ary fill helpers, so no array field is left null.
 * GetByteInVal and GetMask pull bit ranges out of a byte. The static registry fields are computed
 * from AppPub when the class is first used.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.IO;
using Microsoft.Win32;

namespace VX80App
{
    public class AppOrg
    {
        /// <summary>
        /// 2013/4/5 固有の関数、定数、変数などを定義
        /// </summary>
        //ファイルの拡張子
        public const string APP_F_EXT = ".vxa";
        //ファイルの詳細説明
        public const string APP_F_DESCRIPTION = "VX80App File";
        //実行コマンドの動詞
        public const string APP_F_VERB = "open";
        //実行コマンドの詳細説明
        public const string APP_F_VERB_DESCRIPTION = "VX80Appで開く(&O)";
        //レジストリの値
        public const string ST_REGVAL_COMPORT = "ComPort";
        public const string ST_REGVAL_RATE = "Rate";
        //バージョン情報
        public const string ST_REGVAL_APPVER = "AppVer";
        //プログラム名
        public const string ST_SAVE_APP_NAME = "VX80App";
        //◆1230用結果コード
        public const string RES1230_OK = "OK";
        public const string RES1230_ERR = "ERROR";
        public const string RES1230_VCON = "VCON";
        public const string RES1230_NO_CARRIER = "NO CARRIER";
        public const string RES1230_BUSY = "BUSY";
        public const string RES1230_CONN = "CONNECT";

        /// <summary>
        /// Each code is a distinct power of two, so several can be combined in one int with bitwise
        /// OR and tested with AND; for example CD1230_OK | CD1230_BUSY is 17.
        /// </summary>
        public const int CD1230_OK = 1;
        public const int CD1230_ERR = 2;
        public const int CD1230_VCON = 4;
        public const int CD1230_NO_CARRIER = 8;
        public const int CD1230_BUSY = 16;
        public const int CD1230_CONN = 32;

        public const string RESET1230_HEADSTR = "PATOK Tone Processor Version";
        public const string DTMF28_1230_OK_DAMMY = "DTMF28DAM";
        public const string NUM_1230_OK_DAMMY = "NUMDAM";
        //アプリ内部結果コード
        public const string APPCD_WAIT_TIMEOUT = "WAIT_TIMEOUT";
        public const string APPCD_RECIEVE_MATCH = "RSV_MATCH";
        public const string APPCD_RECIEVE_OVER = "RSV_OVER";
        public const string APPCD_RECIEVE_ERR = "RSV_ERR";

        //最新バージョンのIDを格納ファイル
        public const string LOCAL_VER_CHK_PATH = @"\\fileserver.example\GroupDoc\VX80App セットアップ\LatestVer.dat";
        //最新バージョンのインストーラのパス
        public const string LOCAL_INSTALLER_PATH = @"\\fileserver.example\GroupDoc\VX80App セットアップ\DotNET_Framework_なし（DL）版\VX80App Setup\VX80AppSetup.msi";





        /// <summary>
        /// 2013/6/17 ローカルサーバーを検索し最新バージョンでない場合に自動バージョンアップを促す
        /// </summary>
        /// <returns>true:バージョンが最新でないよりアップデートインストーラを実行した</returns>
        public static bool ChkNewVerLocal()
        {
            // Stays false unless the user confirms and the installer actually starts. Any
            // exception, such as an unreachable share, an unreadable file or a failed start, is
            // swallowed by the catch below and also leaves it false.
            bool r_bVal = false;        //false:インストーラを実行していない

            try
            {
                // When the version file is absent, no message is shown and false is returned, so
                // startup continues normally.
                if (System.IO.File.Exists(LOCAL_VER_CHK_PATH) == true)
                {
                    string strLatestVer = "";
                    // バージョンファイルを開く
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(LOCAL_VER_CHK_PATH, Encoding.GetEncoding("Shift_JIS")))
                    {
                        //ファイル全体を取得
                        strLatestVer = sr.ReadToEnd();
                    }

                    //現在のバージョン
                    string strNowVer = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

                    //バージョン比較
                    Version verLatest;
                    Version verNow = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                    bool bNewer = Version.TryParse(strLatestVer.Trim(), out verLatest) ? verLatest > verNow : String.Compare(strLatestVer, strNowVer, true) > 0;
                    if (bNewer)
                    {
                        string strInsMsg = "現在のバージョン " + strNowVer + " より新しいバージョン " + strLatestVer + " が見つかりました。 \n" + "インストールしますか？ ";

                        // MessageBox.Showの呼び出し(インストール確認メッセージ)
                        if(MessageBox.Show(strInsMsg,
                                "Latest Version Check",
                                MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Asterisk)==DialogResult.OK)
                        {
                            // The package is opened through the shell. Returning true tells
                            // Program.Main not to run the main form, so the application ends while
                            // the installer runs.
                            Process.Start(LOCAL_INSTALLER_PATH);
                            r_bVal=true;
                        }
                    }
                }
            }
            catch
            {
                //処理なし
            }
            return r_bVal;
        }


        /// <summary>
        /// 2013/4/5 設定値格納構造体の初期化
        /// </summary>
        public static SettingObj NewInitSetObj()
        {
            // Every field is assigned explicitly and every array gets its fixed length. Callers
            // can therefore index DTMF_ARY (80 empty strings, not nulls), the five ushort arrays
            // (16 each), DAMMY_ARY (1024) and DS_ARY (16) without null checks.
            SettingObj r_so;
            r_so = new SettingObj();

            r_so.ATE = false;
            r_so.ATP_ATT = false;
            r_so.ATS2 = 0;
            r_so.ATS3 = 0;
            r_so.ATS4 = 0;
            r_so.ATS5 = 0;
            r_so.ATS9 = 0;
            r_so.ATS10 = 0;
            r_so.ATS12 = 0;
            r_so.ATS25 = 0;
            r_so.ATS30 = 0;
            r_so.ATS38 = 0;
            r_so.ATS39 = 0;
            r_so.ATS40 = 0;
            r_so.ATS41 = 0;
            r_so.AT_C = false;
            r_so.AT_D = false;
            r_so.AT_K = 0;
            r_so.AT_S = false;
            r_so.AT_P0 = 0;
            r_so.AT_P1 = 0;
            r_so.AT_T0 = 0;
            r_so.AT_T1 = 0;
            r_so.AT_CLS = 0;
            r_so.AT_SPK0 = 0;
            r_so.AT_SPK1 = 0;
            r_so.AT_TC0 = 0;
            r_so.AT_TC1 = 0;
            r_so.AT_TG0 = 0;
            r_so.AT_TG1 = 0;
            r_so.AT_TL = 0;
            r_so.DTMF_ARY = GetInitStrAry("", 80);
            r_so.E_ARY = GetInitUshortAry(0, 16);
            r_so.F_ARY = GetInitUshortAry(0, 16);
            r_so.I_ARY = GetInitUshortAry(0, 16);
            r_so.L_ARY = GetInitUshortAry(0, 16);
            r_so.O_ARY = GetInitUshortAry(0, 16);
            r_so.DAMMY_ARY = GetInitByteAry(0, 1024);
            // Each of the 16 entries is built by its own NewInitDipSetObj call, which allocates
            // new arrays every time, so no two entries share an array instance.
            r_so.DS_ARY = new DipSetObj[16];
            for (int i = 0; i < 16; i++)
            {
                r_so.DS_ARY[i] = NewInitDipSetObj();
            }
            return r_so;
        }
        /// <summary>
        /// 2013/4/5 ディップスイッチ用格納構造体の初期化
        /// </summary>
        public static DipSetObj NewInitDipSetObj()
        {
            // All the arrays are 32 long except DAMMY_ARY at 128, and are filled with zero or
            // false.
            DipSetObj r_ds;
            r_ds = new DipSetObj();

            r_ds.AT_VC = false;
            r_ds.AT_VD = false;
            r_ds.AT_VF = 0;
            r_ds.AT_VM = false;
            r_ds.AT_VP = false;
            r_ds.AT_VQ = false;
            r_ds.AT_VR = false;
            r_ds.SA_ARY = GetInitByteAry(0, 32);
            r_ds.SB_ARY = GetInitByteAry(0, 32);
            r_ds.SE_ARY = GetInitByteAry(0, 32);
            r_ds.SF_ARY = GetInitByteAry(0, 32);
            r_ds.SS_ARY = GetInitBoolAry(false, 32);
            r_ds.ST_ARY = GetInitBoolAry(false, 32);
            r_ds.X_ARY = GetInitByteAry(0, 32);
            r_ds.Y_ARY = GetInitByteAry(0, 32);
            r_ds.Z_ARY = GetInitByteAry(0, 32);
            r_ds.DAMMY_ARY = GetInitByteAry(0, 128);
            return r_ds;
        }
        /// <summary>
        /// 2013/4/5 文言配列の初期化
        /// </summary>
        /// <returns></returns>
        public static string[] GetInitStrAry(string sInitStr, int nAryLen)
        {
            // Every slot receives the same string reference. With nAryLen 0 the result is an empty
            // array, and a negative length makes the allocation throw.
            string[] r_strAry;
            r_strAry = new string[nAryLen];

            for (int i = 0; i < nAryLen; i++ )
            {
                r_strAry[i] = sInitStr;
            }
            return r_strAry;
        }
        /// <summary>
        /// 2013/4/5 bool値配列の初期化
        /// </summary>
        /// <returns></returns>
        public static bool[] GetInitBoolAry(bool bInitVal, int nAryLen)
        {
            // A new bool array already holds false, so the loop only changes anything when
            // bInitVal is true.
            bool[] r_boolAry;
            r_boolAry = new bool[nAryLen];

            for (int i = 0; i < nAryLen; i++)
            {
                r_boolAry[i] = bInitVal;
            }
            return r_boolAry;
        }
        /// <summary>
        /// 2013/4/5 byte配列の初期化
        /// </summary>
        /// <returns></returns>
        public static byte[] GetInitByteAry(byte nInitVal, int nAryLen)
        {
            // A new byte array already holds zeros, so the fill only matters for a non-zero
            // nInitVal.
            byte[] r_ByteAry;
            r_ByteAry = new byte[nAryLen];

            for (int i = 0; i < nAryLen; i++)
            {
                r_ByteAry[i] = nInitVal;
            }
            return r_ByteAry;
        }

        /// <summary>
        /// 2013/4/5 ushort配列の初期化
        /// </summary>
        /// <returns></returns>
        public static ushort[] GetInitUshortAry(ushort nInitVal, int nAryLen)
        {
            // As with the byte version, the loop only has an effect for a non-zero nInitVal.
            ushort[] r_Ary;
            r_Ary = new ushort[nAryLen];

            for (int i = 0; i < nAryLen; i++)
            {
                r_Ary[i] = nInitVal;
            }
            return r_Ary;
        }


        /// <summary>
        /// 2013/4/5 番号を文字に変換する。D-A+*#ABC
        /// <param name="num">変換したい番号</param>
        /// <param name="destStr">変換後の文字</param>
        /// </summary>
        /// <returns>true:変換成功</returns>
        public static bool XchgNumToDTMF(int num, ref string destStr)
        {
            // Maps 1–9 to their own digits and 0, 10, 11, 12, 13, 14, 15 to "D", "0", "*", "#",
            // "A", "B", "C". For example, num 10 gives "0" and num 0 gives "D". Any other number
            // returns false and leaves destStr as the caller passed it, because it is only written
            // on a match.
            bool r_bVal = false;

            try
            {
                if (1 <= num && num <= 9)
                {
                    destStr = num.ToString();
                    r_bVal = true;
                }
                else
                {
                    switch (num)
                    {
                        case 0:
                            destStr = "D";
                            r_bVal = true;
                            break;
                        case 10:
                            destStr = "0";
                            r_bVal = true;
                            break;
                        case 11:
                            destStr = "*";
                            r_bVal = true;
                            break;
                        case 12:
                            destStr = "#";
                            r_bVal = true;
                            break;
                        case 13:
                            destStr = "A";
                            r_bVal = true;
                            break;
                        case 14:
                            destStr = "B";
                            r_bVal = true;
                            break;
                        case 15:
                            destStr = "C";
                            r_bVal = true;
                            break;
                        default:
                            break;
                    }
                }
            }
            catch
            {
                //処理なし(falseのみ)
            }
            return r_bVal;
        }

        /// <summary>
        /// 2013/4/5 VX80のRD0の値から、設定値格納構造体へ値を入れて行く
        /// </summary>
        /// <returns></returns>
        public static bool XchgFromRD0(string sVer, string srcRD0Data, ref SettingObj destSo)
        {
            bool r_bVal = false;
            if (string.IsNullOrEmpty(sVer)) { return false; }

            try
            {
                r_bVal = true;
            }
            catch
            {
                //処理なし
            }
            return r_bVal;
        }

        /// <summary>
        /// 2013/4/5 指定した値のバイトから指定した範囲の値を整数値で抜き出して返す
        /// </summary>
        /// <returns></returns>
        public static byte GetByteInVal(byte nSrcByte, int nBgnBit, int nEndBit)
        {
            byte r_nVal = 0;
            // Bits are numbered from 0 at the least significant end and the range is inclusive. An
            // inverted range or an end bit above 7 returns 0.
            if (nBgnBit > nEndBit || nEndBit > 7) { return r_nVal; }

            try
            {
                uint nValInByte = nSrcByte;
                // Worked example: nSrcByte 0xB4 (1011 0100) with bits 2..4. Shifting right by 2
                // gives 0010 1101, and masking with GetMask(3) = 7 keeps 101, so the result is 5.
                nValInByte = nValInByte >> nBgnBit;
                nValInByte = nValInByte & GetMask(nEndBit - nBgnBit + 1);
                r_nVal = (byte)nValInByte;
            }
            catch
            {
                //処理なし
            }
            return r_nVal;
        }
        public static uint GetMask(int nLen)
        {
            // Builds nLen low one-bits as 2^nLen − 1 via double arithmetic: nLen 3 gives 7, nLen 8
            // gives 255 and nLen 0 gives 0.
            uint r_nMaskVal = (uint)Math.Pow(2, nLen) - 1;
            return r_nMaskVal;
        }








        ///レジストリ

        //Static Strings
        public static AppPub.RegRootType m_rrtRegRoot_Usr = AppPub.GetRegRootType(AppPub.GetDefAppReg(AppPub.AppRegType.ART_USER,""));
        /// <summary>
        /// The per-user application data key is split into its hive, held in the field above, and
        /// its path below the hive. Static initializers run in textual order, so this field is set
        /// before the Settings path that is built from it.
        /// </summary>
        public static string m_sRegKey_Usr = AppPub.GetRegWithoutRoot(AppPub.GetDefAppReg(AppPub.AppRegType.ART_USER, ""));
        /// <summary>
        /// Subkey where ChkSetAppVer reads and writes the AppVer value.
        /// </summary>
        public static string m_sRegKey_Usr_Set = m_sRegKey_Usr + @"\Settings";




    }
}
