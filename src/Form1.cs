/*
 * Part of the main form that moves device settings between a SettingObj, the form's controls and
 * .vxa files. OpenFile hands a chosen path to DeSerilizeFromFile, which deserializes an AppSaveObj
 * through SaveFileBinder, checks its app name and versions, then calls SetFormSet to fill the
 * controls and set bLoaded. SaveFile refuses to run until bLoaded is true, then SerializeToFile
 * reads the controls back through GetFormSet and writes an AppSaveObj stamped with the app name,
 * app version and pb_s1230Ver. ChkCurSpeed and ChkWriteBefore gate a write to the device, using
 * pb_nRate, and return the serial rate to use afterwards. Small helpers convert between bool, int,
 * string and hex text.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.Text.RegularExpressions;

using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;

namespace VX80App {
    public partial class Form1 : System.Windows.Forms.Form {

        #region プライベート

        #region 文字列変換
        /// <summary>
        /// Pads sChk on the right with spaces until GetShiftJisBytes reports at least nLen, so the
        /// width is counted in that measure rather than in characters. A string already at or over
        /// nLen comes back unchanged and is never cut.
        /// </summary>
        private string GetStrAddSpace(string sChk, int nLen) {
            string sRet = sChk;
            for (int i = this.GetShiftJisBytes(sRet); i < nLen; i++) {
                sRet += " ";
            }
            return sRet;
        }
        /// <summary>
        /// Parses sChk as hexadecimal and, when bChkLimit is set, clamps it into the
        /// sHexMin..sHexMax range. Example: "1F" with limits "00" and "0F" parses to 31 and is
        /// clamped to 15. Any exception, from bad text in sChk or in either limit, returns
        /// nOnErrRetVal instead.
        /// </summary>
        private int ChkHexStr(string sChk, int nOnErrRetVal, bool bChkLimit, string sHexMin, string sHexMax) {
            int nRet = nOnErrRetVal;
            try {
                int nRetTmp = Convert.ToInt32(sChk, 16);
                if (bChkLimit) {
                    if (nRetTmp < Convert.ToInt32(sHexMin, 16)) {
                        nRetTmp = Convert.ToInt32(sHexMin, 16);
                    } else if (nRetTmp > Convert.ToInt32(sHexMax, 16)) {
                        nRetTmp = Convert.ToInt32(sHexMax, 16);
                    }
                }
                nRet = nRetTmp;
            } catch {
            }
            return nRet;
        }
        /// <summary>
        /// Returns true only for a non-empty string made wholly of allowed characters: digits only
        /// when nChkType is 0, otherwise digits, A to D in either case, '*' and '#'. Null input
        /// ends in a caught exception and yields false.
        /// </summary>
        public bool ChkDTMFStr(byte nChkType, string TargetStr, int nMaxLen) {
            bool bRet = false;
            try {
                // The length cap applies only when nMaxLen is positive; zero or a negative value
                // means no limit.
                if (nMaxLen > 0 && TargetStr.Length > nMaxLen) {
                    return false;
                }
                if (nChkType == 0) {
                    bRet = Regex.IsMatch(TargetStr, @"^[0-9]+$");
                } else {
                    bRet = Regex.IsMatch(TargetStr, @"^[A-Da-d0-9\*\#]+$");
                }
            } catch {
            }
            return bRet;
        }
        /// <summary>
        /// Picks one of two strings by a bool; the try block has nothing that can throw.
        /// </summary>
        private string XchgBoolToStr(bool bSrcBool, string TrueXchgStr, string FalseXchgStr) {
            string sRet = "";
            try {
                if (bSrcBool) {
                    sRet = TrueXchgStr;
                } else {
                    sRet = FalseXchgStr;
                }
            } catch {
            }
            return sRet;
        }
        /// <summary>
        /// Maps a bool to one of two ints; the callers below pass 1 and 0 to turn a flag into a
        /// two-item combo box index.
        /// </summary>
        private int XchgBoolToInt(bool bSrcBool, int TrueXchgVal, int FalseXchgVal) {
            int nRet = 0;
            try {
                if (bSrcBool) {
                    nRet = TrueXchgVal;
                } else {
                    nRet = FalseXchgVal;
                }
            } catch {
            }
            return nRet;
        }
        /// <summary>
        /// Any nonzero value, negative included, gives true.
        /// </summary>
        private bool XchgIntToBool(int nSrcInt) {
            bool bRet = false;
            try {
                if (nSrcInt != 0) {
                    bRet = true;
                }
            } catch {
            }
            return bRet;
        }
        #endregion

        #region 受信データ当てはめ
        /// <summary>
        /// True when s is one of the four AppOrg receive or timeout codes. Null or empty counts as
        /// a match only when bNullEmptyIsIn is set; otherwise a null s matches no case and gives
        /// false.
        /// </summary>
        private bool IsInAppCode(string s, bool bNullEmptyIsIn) {
            bool bRet = false;
            try {
                if (bNullEmptyIsIn && string.IsNullOrEmpty(s)) {
                    return true;
                }
                switch (s) {
                    case AppOrg.APPCD_WAIT_TIMEOUT:
                    case AppOrg.APPCD_RECIEVE_MATCH:
                    case AppOrg.APPCD_RECIEVE_OVER:
                    case AppOrg.APPCD_RECIEVE_ERR:
                        bRet = true;
                        break;
                }
            } catch {
            }
            return bRet;
        }

        /// <summary>
        /// Copies every field of SoLoad into its control, looking controls up by name prefix plus
        /// index. Setting a NumericUpDown outside its Minimum or Maximum, a missing control name or
        /// a short array throws. The catch then shows the message and returns false, leaving the
        /// controls set so far filled and bLoaded untouched. Only a full pass sets bLoaded, which
        /// SaveFile requires.
        /// </summary>
        private bool SetFormSet(SettingObj SoLoad) {
            bool bRet = false;
            try {
                cmbATE.SelectedIndex = XchgBoolToInt(SoLoad.ATE, 1, 0);
                numBoxATS2.Value = SoLoad.ATS2;
                numBoxATS3.Value = SoLoad.ATS3;
                numBoxATS4.Value = SoLoad.ATS4;
                numBoxATS5.Value = SoLoad.ATS5;

                numBoxATS9.Value = SoLoad.ATS9;
                numBoxATS10.Value = SoLoad.ATS10;
                numBoxATS12.Value = SoLoad.ATS12;
                numBoxATS25.Value = SoLoad.ATS25;
                numBoxATS30.Value = SoLoad.ATS30;

                // Maps the stored ATS38 value to a combo index: 16 goes to index 12, values 8 and
                // up lose 2, and lower values pass through. Example: 10 gives index 8.
                int nTmp = SoLoad.ATS38;
                if (nTmp == 16) {
                    nTmp = 12;
                } else if (nTmp >= 8) {
                    nTmp = nTmp - 2;
                }
                cmbATS38_ex.SelectedIndex = nTmp;

                // ATS39 feeds two combos through AppOrg.GetByteInVal, the 4..7 range filling the S
                // combo and the 0..3 range filling the R combo.
                cmbATS39_exS.SelectedIndex = AppOrg.GetByteInVal(SoLoad.ATS39, 4, 7);
                cmbATS39_exR.SelectedIndex = AppOrg.GetByteInVal(SoLoad.ATS39, 0, 3);

                // ATS40 is split into a flag for 64 or for 32 and a remainder for the combo. Only
                // one flag is taken off, with 64 tested first, and a remainder of 16 or more then
                // loses 10. Example: 48 sets b32, leaves 16, and becomes index 6.
                bool b64 = false;
                bool b32 = false;
                nTmp = SoLoad.ATS40;
                if (nTmp >= 64) {
                    nTmp = nTmp - 64;
                    b64 = true;
                } else if (nTmp >= 32) {
                    nTmp = nTmp - 32;
                    b32 = true;
                }
                if (nTmp >= 16) {
                    nTmp = nTmp - 10;
                }
                cmbATS40_ex.SelectedIndex = nTmp;
                chkBoxATS40_ex32.Checked = b32;
                chkBoxATS40_ex64.Checked = b64;

                // The upper part of ATS41, divided by 16, is the combo index; ChkWriteBefore uses
                // the same division to find the serial rate.
                cmbATS41_ex.SelectedIndex = SoLoad.ATS41 / 16;

                cmbAT_C.SelectedIndex = XchgBoolToInt(SoLoad.AT_C,1,0);
                cmbAT_D.SelectedIndex = XchgBoolToInt(SoLoad.AT_D, 1, 0);
                cmbAT_K.SelectedIndex = SoLoad.AT_K;
                cmbAT_S.SelectedIndex = XchgBoolToInt(SoLoad.AT_S, 1, 0);
                cmbATP_ATT.SelectedIndex = XchgBoolToInt(SoLoad.ATP_ATT, 1, 0);
                
                numBoxAT_P0.Value = SoLoad.AT_P0;
                numBoxAT_P1.Value = SoLoad.AT_P1;
                numBoxAT_T0.Value = SoLoad.AT_T0;
                numBoxAT_T1.Value = SoLoad.AT_T1;

                cmbAT_CLS.SelectedIndex = SoLoad.AT_CLS;
                numBoxAT_SPK0.Value = SoLoad.AT_SPK0;
                numBoxAT_SPK1.Value = SoLoad.AT_SPK1;
                numBoxAT_TC0.Value = SoLoad.AT_TC0;
                numBoxAT_TC1.Value = SoLoad.AT_TC1;
                numBoxAT_TG0.Value = SoLoad.AT_TG0;
                numBoxAT_TG1.Value = SoLoad.AT_TG1;
                numBoxAT_TL.Value = SoLoad.AT_TL;

                // Fills the DTMF text boxes by index, stopping after index 79, so at most 80
                // entries are loaded and extras are ignored.
                int nLoadIdx = 0;
                foreach (string sLoad in SoLoad.DTMF_ARY) {
                    tabPageDTMF.Controls[NM_TXTBOX_DTMF + nLoadIdx.ToString()].Text = sLoad;
                    nLoadIdx++;
                    if (nLoadIdx > 79) {
                        break;
                    }
                }
                nLoadIdx = 0;
                // This and the next four loops each fill at most 16 NumericUpDown controls on the
                // time tab, stopping after index 15.
                foreach (ushort usLoad in SoLoad.E_ARY) {
                    NumericUpDown numBoxTarget =
                        (NumericUpDown)tabPageTime.Controls[NM_NUMBOX_TIME + nLoadIdx.ToString()];
                    numBoxTarget.Value = usLoad;
                    nLoadIdx++;
                    if (nLoadIdx > 15) {
                        break;
                    }
                }

                int nTmpF = 0;
                nLoadIdx = 0;
                // Holds nTmpF outside the loop because only the flagged branch below uses it.
                foreach (ushort usLoad in SoLoad.F_ARY) {
                    NumericUpDown numBoxTarget =
                        (NumericUpDown)tabPageTime.Controls[NM_NUMBOX_FREQ + nLoadIdx.ToString()];
                    // A value with bit 0x8000 set stores the number in halves: 0x8005 leaves 5,
                    // shown as 2.5. Without the bit the value is shown as it stands.
                    if (usLoad >= 0x8000) {
                        nTmpF = usLoad - 0x8000;
                        numBoxTarget.Value = (decimal)(nTmpF / 2.0);
                    } else {
                        numBoxTarget.Value = usLoad;
                    }
                    nLoadIdx++;
                    if (nLoadIdx > 15) {
                        break;
                    }
                }
                nLoadIdx = 0;
                foreach (ushort usLoad in SoLoad.I_ARY) {
                    NumericUpDown numBoxTarget =
                        (NumericUpDown)tabPageTime.Controls[NM_NUMBOX_TIME_A + nLoadIdx.ToString()];
                    numBoxTarget.Value = usLoad;
                    nLoadIdx++;
                    if (nLoadIdx > 15) {
                        break;
                    }
                }
                nLoadIdx = 0;
                foreach (ushort usLoad in SoLoad.L_ARY) {
                    NumericUpDown numBoxTarget =
                        (NumericUpDown)tabPageTime.Controls[NM_NUMBOX_VOL + nLoadIdx.ToString()];
                    numBoxTarget.Value = usLoad;
                    nLoadIdx++;
                    if (nLoadIdx > 15) {
                        break;
                    }
                }
                nLoadIdx = 0;
                foreach (ushort usLoad in SoLoad.O_ARY) {
                    NumericUpDown numBoxTarget =
                        (NumericUpDown)tabPageTime.Controls[NM_NUMBOX_TIME_B + nLoadIdx.ToString()];
                    numBoxTarget.Value = usLoad;
                    nLoadIdx++;
                    if (nLoadIdx > 15) {
                        break;
                    }
                }
                nLoadIdx = 0;
                // Each DipSetObj, at most 16 of them, is shown on its own TabControl from
                // getTabCtrl(index). Every page control name carries the set index, so set 3 uses
                // names such as "cmbVC_3" and "sa_nb_3_0".
                foreach (DipSetObj DsLoad in SoLoad.DS_ARY) {
                    TabControl tc = getTabCtrl((short)nLoadIdx);

                    // The other-settings page mixes flag combos, set through XchgBoolToInt, with
                    // AT_VF, which is used directly as an index.
                    TabPage tpOth = (TabPage)tc.Controls[NM_TABPAGE_DIP_OTH + nLoadIdx.ToString()];
                    ComboBox cmbB = (ComboBox)tpOth.Controls["cmbVC_" + nLoadIdx.ToString()];
                    cmbB.SelectedIndex = XchgBoolToInt(DsLoad.AT_VC, 1, 0);
                    cmbB = (ComboBox)tpOth.Controls["cmbVD_" + nLoadIdx.ToString()];
                    cmbB.SelectedIndex = XchgBoolToInt(DsLoad.AT_VD, 1, 0);
                    cmbB = (ComboBox)tpOth.Controls["cmbVF_" + nLoadIdx.ToString()];
                    cmbB.SelectedIndex = DsLoad.AT_VF;
                    cmbB = (ComboBox)tpOth.Controls["cmbVM_" + nLoadIdx.ToString()];
                    cmbB.SelectedIndex = XchgBoolToInt(DsLoad.AT_VM, 1, 0);
                    cmbB = (ComboBox)tpOth.Controls["cmbVP_" + nLoadIdx.ToString()];
                    cmbB.SelectedIndex = XchgBoolToInt(DsLoad.AT_VP, 1, 0);
                    cmbB = (ComboBox)tpOth.Controls["cmbVQ_" + nLoadIdx.ToString()];
                    cmbB.SelectedIndex = XchgBoolToInt(DsLoad.AT_VQ, 1, 0);
                    cmbB = (ComboBox)tpOth.Controls["cmbVR_" + nLoadIdx.ToString()];
                    cmbB.SelectedIndex = XchgBoolToInt(DsLoad.AT_VR, 1, 0);

                    TabPage tpA = (TabPage)tc.Controls[NM_TABPAGE_DIP_A + nLoadIdx.ToString()];
                    // Each per-set page has 32 controls, so each array in DsLoad needs at least 32
                    // items; a shorter one throws and ends the load through the catch.
                    for (int i = 0; i < 32; i++) {
                        NumericUpDown nbTarget =
                            (NumericUpDown)tpA.Controls["sa_nb_" + nLoadIdx.ToString() + "_" + i.ToString()];
                        nbTarget.Value = DsLoad.SA_ARY[i];
                    }
                    TabPage tpB = (TabPage)tc.Controls[NM_TABPAGE_DIP_B + nLoadIdx.ToString()];
                    for (int i = 0; i < 32; i++) {
                        NumericUpDown nbTarget =
                            (NumericUpDown)tpB.Controls["sb_nb_" + nLoadIdx.ToString() + "_" + i.ToString()];
                        nbTarget.Value = DsLoad.SB_ARY[i];
                    }
                    TabPage tpE = (TabPage)tc.Controls[NM_TABPAGE_DIP_E + nLoadIdx.ToString()];
                    for (int i = 0; i < 32; i++) {
                        ComboBox cmbTarget =
                            (ComboBox)tpE.Controls["se_cmb_" + nLoadIdx.ToString() + "_" + i.ToString()];
                        cmbTarget.SelectedIndex = DsLoad.SE_ARY[i];
                    }
                    TabPage tpS = (TabPage)tc.Controls[NM_TABPAGE_DIP_S + nLoadIdx.ToString()];
                    for (int i = 0; i < 32; i++) {
                        ComboBox cmbTarget =
                            (ComboBox)tpS.Controls["sf_cmb_" + nLoadIdx.ToString() + "_" + i.ToString()];
                        cmbTarget.SelectedIndex = DsLoad.SF_ARY[i];
                    }
                    TabPage tpM = (TabPage)tc.Controls[NM_TABPAGE_DIP_M + nLoadIdx.ToString()];
                    for (int i = 0; i < 32; i++) {
                        ComboBox cmbTarget =
                            (ComboBox)tpM.Controls["ss_cmb_" + nLoadIdx.ToString() + "_" + i.ToString()];
                        cmbTarget.SelectedIndex = XchgBoolToInt(DsLoad.SS_ARY[i], 1, 0);
                    }
                    TabPage tpR = (TabPage)tc.Controls[NM_TABPAGE_DIP_R + nLoadIdx.ToString()];
                    for (int i = 0; i < 32; i++) {
                        ComboBox cmbTarget =
                            (ComboBox)tpR.Controls["st_cmb_" + nLoadIdx.ToString() + "_" + i.ToString()];
                        cmbTarget.SelectedIndex = XchgBoolToInt(DsLoad.ST_ARY[i], 1, 0);
                    }

                    TabPage tpOn = (TabPage)tc.Controls[NM_TABPAGE_DIP_ON + nLoadIdx.ToString()];
                    for (int i = 0; i < 32; i++) {
                        NumericUpDown nbTarget =
                            (NumericUpDown)tpOn.Controls["xx_nb_" + nLoadIdx.ToString() + "_" + i.ToString()];
                        nbTarget.Value = DsLoad.X_ARY[i];
                    }
                    TabPage tpOff = (TabPage)tc.Controls[NM_TABPAGE_DIP_OFF + nLoadIdx.ToString()];
                    for (int i = 0; i < 32; i++) {
                        NumericUpDown nbTarget =
                            (NumericUpDown)tpOff.Controls["yy_nb_" + nLoadIdx.ToString() + "_" + i.ToString()];
                        nbTarget.Value = DsLoad.Y_ARY[i];
                    }
                    TabPage tpOpt = (TabPage)tc.Controls[NM_TABPAGE_DIP_OPT + nLoadIdx.ToString()];
                    for (int i = 0; i < 32; i++) {
                        NumericUpDown nbTarget =
                            (NumericUpDown)tpOpt.Controls["zz_nb_" + nLoadIdx.ToString() + "_" + i.ToString()];
                        nbTarget.Value = DsLoad.Z_ARY[i];
                    }

                    nLoadIdx++;
                    if (nLoadIdx > 15) {
                        break;
                    }
                }
                // Repaints both panels so they reflect the newly loaded values.
                panelNoDip.Refresh();
                panelDip.Refresh();

                // Success is flagged only after every control above was set without an exception.
                bRet = true;
                bLoaded = true;
            } catch (Exception err) {
                MessageBox.Show(err.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return bRet;
        }
        #endregion

        #region 開く・保存
        /// <summary>
        /// Restricts which types BinaryFormatter may create while reading a .vxa file. A name that
        /// does not resolve, or any disallowed type, throws SerializationException, which ends the
        /// read in DeSerilizeFromFile's catch.
        /// </summary>
        private sealed class SaveFileBinder : SerializationBinder {
            public override Type BindToType(string assemblyName, string typeName) {
                // Passing false makes Type.GetType return null instead of throwing, so an unknown
                // name falls into the refusal below.
                Type t = Type.GetType(typeName + ", " + assemblyName, false);
                if (t == null || !IsAllowedType(t)) {
                    throw new SerializationException("許可されていない型です。 " + typeName);
                }
                return t;
            }
            /// <summary>
            /// Allows arrays of allowed element types, any type from this application's assembly,
            /// primitives, enums, string, decimal and DateTime. Everything else is refused.
            /// </summary>
            private static bool IsAllowedType(Type t) {
                if (t.IsArray) {
                    return IsAllowedType(t.GetElementType());
                }
                if (t.Assembly == typeof(Form1).Assembly) {
                    return true;
                }
                if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime)) {
                    return true;
                }
                // Generic collections are allowed only from System.Collections.Generic in the core
                // library, and only when every type argument is allowed in turn, so List<int>
                // passes and a list of some outside type does not.
                if (t.IsGenericType && t.Namespace == "System.Collections.Generic" && t.Assembly == typeof(object).Assembly) {
                    foreach (Type tArg in t.GetGenericArguments()) {
                        if (!IsAllowedType(tArg)) {
                            return false;
                        }
                    }
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Saves back to sOpenedFile when that path still exists on disk. Otherwise it asks for a
        /// name in a save dialog that starts in the user's documents folder. Errors from
        /// SerializeToFile are shown here rather than thrown.
        /// </summary>
        private void SaveFile(string sOpenedFile) {
            // Nothing can be saved until SetFormSet has completed once, from the device or from a
            // file.
            if (!bLoaded) {
                MessageBox.Show("設定をファイルに保存できません。 \n" +
                                "先に本体から設定を読み込むか、設定ファイル（.vxa）を開いてください。 ",
                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string sSaveTo = "";
            if (!string.IsNullOrEmpty(sOpenedFile) && File.Exists(sOpenedFile)) {
                sSaveTo = sOpenedFile;
            }
            if (string.IsNullOrEmpty(sSaveTo)) {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                sfd.Filter = "VXA ファイル (*.vxa)|*.vxa";
                sfd.Title = "名前を付けてこの設定を保存";
                if (sfd.ShowDialog(this) == DialogResult.OK) {
                    string fnm = sfd.FileName;
                    if (fnm.Length > 0) {
                        if (!SerializeToFile(fnm)) {
                            MessageBox.Show("保存中にエラーが発生しました。 ",
                                Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            } else {
                if (!SerializeToFile(sSaveTo)) {
                    MessageBox.Show("保存中にエラーが発生しました。 ",
                        Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Lets the user pick a .vxa file and loads it with bLoadInitSet false, so refusal and
        /// version messages are shown. Cancelling the dialog does nothing.
        /// </summary>
        private void OpenFile() {
            OpenFileDialog ofn = new OpenFileDialog();
            ofn.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            ofn.Filter = "VXA ファイル (*.vxa)|*.vxa";
            if (ofn.ShowDialog(this) == DialogResult.OK) {
                string fnm = ofn.FileName;
                if (fnm.Length > 0) {
                    if (!DeSerilizeFromFile(fnm, false)) {
                        MessageBox.Show("ファイルを開けませんでした。 ",
                           Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the file was written. The form's current values are read into a
        /// fresh SettingObj before the file is touched, so a GetFormSet failure leaves any existing
        /// file as it was.
        /// </summary>
        private bool SerializeToFile(string sPath) {
            bool bRet = false; 
            try {
                if (sPath.Length > 0) {
                    SettingObj Tmp = AppOrg.NewInitSetObj();
                    if (!GetFormSet(ref Tmp)) {
                        MessageBox.Show("フォームの設定読込が失敗しました。 ", "エラー",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    AppSaveObj SaveObj = new AppSaveObj();
                    SaveObj.sv_sAppName = AppOrg.ST_SAVE_APP_NAME;
                    SaveObj.sv_setObj = Tmp;
                    SaveObj.sv_sTK1230Ver = pb_s1230Ver;
                    SaveObj.sv_sAppVer = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    // FileMode.Create replaces an existing file, so a serialize failure after this
                    // point can leave it empty or partly written.
                    FileStream fs = new FileStream(sPath, FileMode.Create);
                    try {
                        BinaryFormatter sz = new BinaryFormatter();
                        sz.Serialize(fs, SaveObj);
                        // The changed flag and the current file name change only after a
                        // successful write.
                        SetDataChgFlg(false);
                        SetCurOpenFile(sPath);
                        bRet = true;
                    } catch {
                    } finally {
                        fs.Close();
                    }
                }
            } catch { }
            return bRet;
        }
        /// <summary>
        /// Reads an AppSaveObj from sPath and loads its settings into the form. bLoadInitSet marks
        /// a silent load: it hides messages, skips the device-version prompt and clears the current
        /// file name after loading. The return is true whenever the file was read and deserialized,
        /// even if it was then refused or SetFormSet failed. It is false only for a missing or
        /// empty path or a read or deserialize error.
        /// </summary>
        public bool DeSerilizeFromFile(string sPath, bool bLoadInitSet) {
            bool bRet = false;
            try {
                if (sPath.Length > 0) {
                    if (File.Exists(sPath)) {
                        FileStream fs = new FileStream(sPath, FileMode.Open, FileAccess.Read);
                        try {
                            bool bRefused = false;
                            BinaryFormatter sz = new BinaryFormatter();
                            // The binder must be set before Deserialize so each type in the stream
                            // is checked as it is created.
                            sz.Binder = new SaveFileBinder();
                            AppSaveObj SaveObj = (AppSaveObj)sz.Deserialize(fs);
                            // The checks run in this order: app name, app version, then device
                            // version. Any refusal sets bRefused, which skips the later checks
                            // and the form load.
                            if (SaveObj.sv_sAppName != AppOrg.ST_SAVE_APP_NAME) {
                                if (!bLoadInitSet) {
                                    MessageBox.Show("このアプリケーション用の保存ファイルではありません。 ",
                                        Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                bRefused = true;
                            }
                            if (!bRefused) {
                                string sNowVer = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                                int nCompVersion;
                                Version vSaved;
                                if (Version.TryParse(SaveObj.sv_sAppVer, out vSaved)) {
                                    nCompVersion = vSaved.CompareTo(new Version(sNowVer));
                                } else {
                                    nCompVersion = string.Compare(SaveObj.sv_sAppVer, sNowVer, true);
                                }
                                if (nCompVersion > 0) {
                                    if (!bLoadInitSet) {
                                        MessageBox.Show("新しいバージョンのアプリケーションで作成された保存ファイルは開けません。 ",
                                            Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                    bRefused = true;
                                }
                            }
                            if (!bLoadInitSet && !bRefused) {
                                // The device-version prompt appears only when both the connected
                                // device's version and the saved one are known and differ; a
                                // missing version on either side skips it.
                                if (!string.IsNullOrEmpty(pb_s1230Ver) && !string.IsNullOrEmpty(SaveObj.sv_sTK1230Ver)) {
                                    if (SaveObj.sv_sTK1230Ver != pb_s1230Ver) {
                                        if (MessageBox.Show("この保存ファイルは、現在接続されている VX-80 とは異なるバージョン用のデータです。 \n" +
                                                            "この保存ファイルを開きますか？ ",
                                            Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) != DialogResult.Yes) {
                                            bRefused = true;
                                        }
                                    }
                                }
                            }
                            if (!bRefused) {
                                if (!SetFormSet(SaveObj.sv_setObj)) {
                                    if (!bLoadInitSet) {
                                        MessageBox.Show("保存ファイルからのデータ読み込みに失敗しました。 ",
                                            Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                } else {
                                    // A successful load clears the changed flag and enables the
                                    // settings controls. Only a user-chosen file becomes the
                                    // current file, so a silent load never becomes the target of a
                                    // plain save.
                                    SetDataChgFlg(false);
                                    if (!bLoadInitSet) {
                                        SetCurOpenFile(sPath);
                                        toolStripStatusLblNoLoad.Text = "Last loaded：ファイルから";
                                    } else {
                                        SetCurOpenFile("");
                                        toolStripStatusLblNoLoad.Text = "フォームに設定は読み込まれていません";
                                    }
                                    ChgSettingCtrlsEnabled(true);
                                }
                            }

                            // Reached after a refusal as well as after a load, so callers cannot
                            // tell those cases apart from this value.
                            bRet = true;
                        } catch {
                        } finally {
                            fs.Close();
                        }
                    }
                }
            } catch { }
            return bRet;
        }
        /// <summary>
        /// Below 115200 bps, asks before a long read (bMsgType false) or write (bMsgType true).
        /// Returns false when the user declines or an exception occurs, and true at once for faster
        /// rates.
        /// </summary>
        private bool ChkCurSpeed(bool bMsgType) {
            bool bRet = false;
            try {
                if (pb_nRate < 115200) {
                    string sMsgType = "設定読込";
                    if (bMsgType) {
                        sMsgType = "設定書込";
                    }
                    if (MessageBox.Show($"現在、{pb_nRate}bpsで 通信しています。 \n" +
                                        "通信速度 115,200bps未満で 「本体から設定読込」 や 「設定書込」 を行うと \n" +
                                        "５分以上かかる場合もあります。\n\n" +
                        $"このまま{sMsgType}を行いますか？\n\n" +
                        "[ツール]メニューの [VX-80本体のシリアル通信速度設定を変更] で先に（または後で） \n" +
                        "VX-80のシリアル通信速度設定のみ単独で変更できます。 ",
                        Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) != DialogResult.Yes) {
                        return false;
                    }
                }
                bRet = true;
            } catch {
            }
            return bRet;
        }

        /// <summary>
        /// Decides whether so may be written to the device and returns the serial rate to use
        /// afterwards, or 0 to cancel. It stops at the first declined prompt or bad value, asking
        /// about slow speed, then a rate change, then non-default character settings.
        /// </summary>
        private int ChkWriteBefore(SettingObj so) {
            int nRet = 0;
            try {
                if (!ChkCurSpeed(true)) {
                    return 0;
                }
                // The rate index is ATS41 divided by 16, as in SetFormSet. Example: 0x50 gives
                // index 5, which GetCmb41ToBps turns into a rate; zero or less means no valid rate
                // and cancels the write.
                int nNeedBps = so.ATS41 / 16;
                nNeedBps = GetCmb41ToBps(nNeedBps);
                if (nNeedBps <= 0) {
                    MessageBox.Show("シリアル通信速度の設定が正しく指定されているか確認してください。 ",
                        Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return 0;
                }
                // A new rate differs from the one in use, pb_nRate, so the user must agree before
                // the write goes ahead.
                if (nNeedBps != pb_nRate) {
                    if (MessageBox.Show("この設定を書き込むとシリアル通信速度設定が " + nNeedBps.ToString() + "bpsに変更されます。 \n" +
                    "シリアル通信速度設定が変わると本ソフトと正常に通信できなくなる為、 \n" +
                    "設定書込後にCOMポートを閉じ、自動的に " + nNeedBps.ToString() + "bpsでCOMポートを再オープンします。 " +
                    "\n\n" + "この設定を本体に書き込みますか？",
                        Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes) {
                        return 0;
                    }
                }
                // The write counts as default only when ATS2, ATS3, ATS4, ATS5 and ATS40 all hold
                // 43, 13, 10, 8 and 48. The first mismatch clears the flag and skips the later
                // tests.
                bool bDefaultChar = true;
                if (so.ATS2 != 43) {
                    bDefaultChar = false;
                }
                if (bDefaultChar && so.ATS3 != 13) {
                    bDefaultChar = false;
                }
                if (bDefaultChar && so.ATS4 != 10) {
                    bDefaultChar = false;
                }
                if (bDefaultChar && so.ATS5 != 8) {
                    bDefaultChar = false;
                }
                if (bDefaultChar && so.ATS40 != 48) {
                    bDefaultChar = false;
                }
                if (!bDefaultChar) {
                    if (MessageBox.Show("VX-80のキャラクタ設定、シリアル通信パラメータを既定値以外に変更すると、\n" +
                            "本ソフトと正常に通信できなくなる場合があります。\n\n" +
                            "この設定を本体に書き込みますか？", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes) {
                        return 0;
                    }
                }
                // The returned rate lets the caller reopen the port at the speed the device will
                // use after the write.
                nRet = nNeedBps;
            } catch { }
            return nRet;
        }
        #endregion
        #endregion
    }
}
