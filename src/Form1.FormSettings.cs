/*
 * Part of Form1 that moves device settings between SettingObj values and the form's controls, and
 * runs the serial connection check. CopyDip writes one DIP set from a loaded SettingObj onto the
 * other DIP tabs. GetFormSet reads every control back into a new SettingObj. GetPrintSetAry
 * flattens that object into label/value rows. OpenAndConnect opens the COM port, checks that the
 * device answers and, unless asked only to check, reads the device settings onto the form. CopyDip
 * and OpenAndConnect share the pb_bExec busy flag, and all controls are found by names built from
 * a prefix, the DIP index and the item index.
 */
using System;
using System.Deployment.Application;
using System.Drawing.Printing;
using System.Resources;
using System.Windows.Forms;
using Microsoft.Win32;


namespace VX80App
{
	public partial class Form1 : System.Windows.Forms.Form
	{

		/// <summary>
		/// Pushes the values of DIP set nDipCopyFrom onto the form controls of one other DIP tab,
		/// or of every other tab when nDipCopyTo is 255; returns false if busy or if any step
		/// throws.
		/// </summary>
		private bool CopyDip(SettingObj SoLoad, byte nDipCopyFrom, byte nDipCopyTo)
		{
			// bRet stays false on the busy path and when an exception is caught, so only a
			// completed loop reports success.
			bool bRet = false; try
			{
				// pb_bExec is also held by OpenAndConnect, so a copy cannot start while a port
				// operation runs; a busy call beeps and changes nothing.
				if (pb_bExec) { Console.Beep(); return false; }
				pb_bExec = true;

				int nCnt = 0;
				// Source set; only read here, every destination takes its values from it.
				DipSetObj DsSrc = SoLoad.DS_ARY[nDipCopyFrom];
				for (int i = 0; i <= 15; i++)
				{
					if (nDipCopyFrom == i) continue;	//[コピー元]に同じなのでトバす
					// Example: from=3, to=255 writes tabs 0–2 and 4–15; from=3, to=5 writes only
					// tab 5; from=3, to=3 writes nothing yet still returns true.
					if (!((nDipCopyTo == i) || (nDipCopyTo == 255))) continue;	//[コピー先]に一致しないのでトバす

					// Controls are looked up by name, so a renamed control makes the
					// ControlCollection indexer return null and the later member access throws,
					// ending up in the catch below.
					TabControl	tabDest = getTabCtrl((short)i);

					TabPage tabPageOth		= (TabPage)tabDest.Controls[NM_TABPAGE_DIP_OTH + i.ToString()];
					// Bool fields become combo indices through XchgBoolToInt(value, 1, 0), while
					// AT_VF is used as an index directly; an index outside the item list throws
					// ArgumentOutOfRangeException.
					ComboBox cmbVC 	= (ComboBox)tabPageOth.Controls["cmbVC_" + i.ToString()];		cmbVC.SelectedIndex = XchgBoolToInt(DsSrc.AT_VC, 1, 0);
					ComboBox cmbVD 	= (ComboBox)tabPageOth.Controls["cmbVD_" + i.ToString()];		cmbVD.SelectedIndex = XchgBoolToInt(DsSrc.AT_VD, 1, 0);
					ComboBox cmbVF 	= (ComboBox)tabPageOth.Controls["cmbVF_" + i.ToString()];		cmbVF.SelectedIndex = DsSrc.AT_VF;
					ComboBox cmbVM 	= (ComboBox)tabPageOth.Controls["cmbVM_" + i.ToString()];		cmbVM.SelectedIndex = XchgBoolToInt(DsSrc.AT_VM, 1, 0);
					ComboBox cmbVP 	= (ComboBox)tabPageOth.Controls["cmbVP_" + i.ToString()];		cmbVP.SelectedIndex = XchgBoolToInt(DsSrc.AT_VP, 1, 0);
					ComboBox cmbVQ 	= (ComboBox)tabPageOth.Controls["cmbVQ_" + i.ToString()];		cmbVQ.SelectedIndex = XchgBoolToInt(DsSrc.AT_VQ, 1, 0);
					ComboBox cmbVR 	= (ComboBox)tabPageOth.Controls["cmbVR_" + i.ToString()];		cmbVR.SelectedIndex = XchgBoolToInt(DsSrc.AT_VR, 1, 0);

					TabPage tabPageSA		= (TabPage)tabDest.Controls[NM_TABPAGE_DIP_A + i.ToString()];
					// Each page is assumed to hold exactly 32 items; a shorter source array throws
					// IndexOutOfRangeException.
					for(nCnt=0; nCnt<32; nCnt++)
					{
						NumericUpDown sa_nb	= (NumericUpDown)tabPageSA.Controls["sa_nb_" + i.ToString()+"_"+nCnt.ToString()];
						// NumericUpDown.Value throws when the value is outside Minimum..Maximum;
						// tabs and controls already written before a throw keep their new values.
						sa_nb.Value			= DsSrc.SA_ARY[nCnt];
					}

					TabPage tabPageSB		= (TabPage)tabDest.Controls[NM_TABPAGE_DIP_B + i.ToString()];
					for(nCnt=0; nCnt<32; nCnt++)
					{
						NumericUpDown sb_nb	= (NumericUpDown)tabPageSB.Controls["sb_nb_" + i.ToString()+"_" + nCnt.ToString()];
						sb_nb.Value			= DsSrc.SB_ARY[nCnt];
					}

					TabPage tabPageSE		= (TabPage)tabDest.Controls[NM_TABPAGE_DIP_E + i.ToString()];
					for(nCnt=0; nCnt<32; nCnt++)
					{
						ComboBox se_cmb		= (ComboBox)tabPageSE.Controls["se_cmb_" + i.ToString()+"_"+nCnt.ToString()];
						se_cmb.SelectedIndex= DsSrc.SE_ARY[nCnt];
					}

					TabPage tabPageSF		= (TabPage)tabDest.Controls[NM_TABPAGE_DIP_S + i.ToString()];
					for(nCnt=0; nCnt<32; nCnt++)
					{
						ComboBox sf_cmb		= (ComboBox)tabPageSF.Controls["sf_cmb_" + i.ToString()+"_"+nCnt.ToString()];
						sf_cmb.SelectedIndex= DsSrc.SF_ARY[nCnt];
					}

					TabPage tabPageSS		= (TabPage)tabDest.Controls[NM_TABPAGE_DIP_M + i.ToString()];
					for(nCnt=0; nCnt<32; nCnt++)
					{
						ComboBox ss_cmb		= (ComboBox)tabPageSS.Controls["ss_cmb_" + i.ToString()+"_"+nCnt.ToString()];
						ss_cmb.SelectedIndex= XchgBoolToInt(DsSrc.SS_ARY[nCnt], 1, 0);
					}

					TabPage tabPageST		= (TabPage)tabDest.Controls[NM_TABPAGE_DIP_R + i.ToString()];
					for(nCnt=0; nCnt<32; nCnt++)
					{
						ComboBox st_cmb		= (ComboBox)tabPageST.Controls["st_cmb_" + i.ToString()+"_"+nCnt.ToString()];
						st_cmb.SelectedIndex= XchgBoolToInt(DsSrc.ST_ARY[nCnt], 1, 0);
					}

					TabPage tabPageX		= (TabPage)tabDest.Controls[NM_TABPAGE_DIP_ON + i.ToString()];
					for(nCnt=0; nCnt<32; nCnt++)
					{
						NumericUpDown xx_nb= (NumericUpDown)tabPageX.Controls["xx_nb_" + i.ToString()+"_" + nCnt.ToString()];
						xx_nb.Value			= DsSrc.X_ARY[nCnt];
					}

					TabPage tabPageY		= (TabPage)tabDest.Controls[NM_TABPAGE_DIP_OFF + i.ToString()];
					for(nCnt=0; nCnt<32; nCnt++)
					{
						NumericUpDown yy_nb= (NumericUpDown)tabPageY.Controls["yy_nb_" + i.ToString()+"_" + nCnt.ToString()];
						yy_nb.Value			= DsSrc.Y_ARY[nCnt];
					}

					TabPage tabPageZ		= (TabPage)tabDest.Controls[NM_TABPAGE_DIP_OPT + i.ToString()];
					for(nCnt=0; nCnt<32; nCnt++)
					{
						NumericUpDown zz_nb= (NumericUpDown)tabPageZ.Controls["zz_nb_" + i.ToString()+"_" + nCnt.ToString()];
						zz_nb.Value			= DsSrc.Z_ARY[nCnt];
					}

					// With a single target no later index can match, so the loop ends after
					// writing it.
					if (nDipCopyTo != 255)
					{
						break;
					}
				}

				bRet = true;
			}
			catch (Exception ex)
			{
				// Any failure is shown to the user and the method returns false.
				MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			// Released on both the success and the exception path so later operations are not
			// blocked.
			pb_bExec = false;
			return bRet;
		}

		/// <summary>
		/// Builds a fresh SettingObj from every control and hands it to destSo only after all reads
		/// succeed; any exception is swallowed, returns false and leaves destSo untouched.
		/// </summary>
		private bool GetFormSet(ref SettingObj destSo)
		{
			bool bRet = false;
			// Working object; a failed read never exposes half-filled data to the caller.
			SettingObj So		= AppOrg.NewInitSetObj();
			try
			{
				// Combo indices become bools through XchgIntToBool, the reverse of the mapping
				// CopyDip applies.
				So.ATE				= XchgIntToBool(cmbATE.SelectedIndex);
				So.ATS2				= (byte)numBoxATS2.Value;
				So.ATS3				= (byte)numBoxATS3.Value;
				So.ATS4				= (byte)numBoxATS4.Value;
				So.ATS5				= (byte)numBoxATS5.Value;
				So.ATS9				= (byte)numBoxATS9.Value;
				So.ATS10			= (byte)numBoxATS10.Value;
				So.ATS12			= (byte)numBoxATS12.Value;
				So.ATS25			= (byte)numBoxATS25.Value;
				So.ATS30			= (byte)numBoxATS30.Value;

				int nCmbIdx			= cmbATS38_ex.SelectedIndex;
				// The combo list skips stored values: indices 0–5 stay, 6–11 become 8–13, and 12
				// becomes 16.
				if		(nCmbIdx == 12)		{ nCmbIdx = 16; }
				else if	(nCmbIdx >= 6)		{ nCmbIdx += 2; }
				So.ATS38			= (byte)nCmbIdx;

				// S index goes to the high nibble and R index to the low nibble; S=2, R=3 gives
				// (2<<4)+3 = 35.
				UInt32 n32Data		= (UInt32)cmbATS39_exS.SelectedIndex;
				UInt32 n32Data1		= (UInt32)cmbATS39_exR.SelectedIndex;
				n32Data				= (n32Data << 4);
				n32Data				= n32Data + n32Data1;
				So.ATS39			= (byte)n32Data;

				nCmbIdx				= cmbATS40_ex.SelectedIndex;
				// No selection is treated as index 0.
				if (nCmbIdx < 0)	{ nCmbIdx = 0; }
				n32Data				= 0;
				// 64 takes precedence when both boxes are checked; 32 is added only when 64 is
				// not.
				if	(chkBoxATS40_ex64.Checked)		{ n32Data += 64U;		}
				else if	(chkBoxATS40_ex32.Checked)	{ n32Data += 32U;		}
				// Indices 6 and up are offset by 10; with the 64 box checked and index 7 the
				// result is 64+17 = 81.
				if		(nCmbIdx >= 6)		{ n32Data += ((UInt32)nCmbIdx + 10U);		}
				else						{ n32Data += (UInt32)nCmbIdx;						}
				So.ATS40			= (byte)n32Data;
				// AT_K is derived from the ATS40 value just built, 3 when
				// AppOrg.GetByteInVal(value, 4, 4) returns 1 and 0 otherwise; it has no control of
				// its own.
				if (AppOrg.GetByteInVal((byte)n32Data, 4, 4) == 1)
				{ So.AT_K			= 3; }
				else
				{ So.AT_K			= 0; }

				nCmbIdx				= cmbATS41_ex.SelectedIndex;
				// Index goes to the high nibble with the low nibble left 0; index 2 gives 32, no
				// selection gives 0.
				if (nCmbIdx >= 0)	{ So.ATS41 = (byte)(nCmbIdx << 4); }
				else				{ So.ATS41 = 0; }

				So.AT_C				= XchgIntToBool(cmbAT_C.SelectedIndex);
				So.AT_D				= XchgIntToBool(cmbAT_D.SelectedIndex);
				So.AT_S				= XchgIntToBool(cmbAT_S.SelectedIndex);
				So.ATP_ATT			= XchgIntToBool(cmbATP_ATT.SelectedIndex);
				So.AT_P0			= (UInt16)numBoxAT_P0.Value;
				So.AT_P1			= (UInt16)numBoxAT_P1.Value;
				So.AT_T0			= (byte)numBoxAT_T0.Value;
				So.AT_T1			= (byte)numBoxAT_T1.Value;
				So.AT_CLS			= (byte)cmbAT_CLS.SelectedIndex;
				So.AT_SPK0			= (byte)numBoxAT_SPK0.Value;
				So.AT_SPK1			= (byte)numBoxAT_SPK1.Value;
				So.AT_TC0			= (byte)numBoxAT_TC0.Value;
				So.AT_TC1			= (byte)numBoxAT_TC1.Value;
				So.AT_TG0			= (byte)numBoxAT_TG0.Value;
				So.AT_TG1			= (byte)numBoxAT_TG1.Value;

				So.AT_TL			= (UInt16)numBoxAT_TL.Value;

				int i = 0, nVal = 0;
				String strTmp;
				for (i=0; i<So.DTMF_ARY.Length; i++)
				{
					// Blank boxes are stored as empty strings.
					if (string.IsNullOrEmpty(tabPageDTMF.Controls[NM_TXTBOX_DTMF + i.ToString()].Text))
					{
						So.DTMF_ARY[i] = "";
						continue;
					}
					strTmp = tabPageDTMF.Controls[NM_TXTBOX_DTMF + i.ToString()].Text;
					// Text failing ChkDTMFStr(1, text, 28) is stored as an empty string with no
					// message, so the invalid entry is dropped silently.
					if (ChkDTMFStr(1, strTmp, 28))
					{
						// OK
						So.DTMF_ARY[i] = strTmp;
					}
					else
					{
						// DTMF文字不正
						So.DTMF_ARY[i] = "";
						continue;
					}
				}
				// Loop bounds come from the array lengths, so each array needs a matching control
				// for every index.
				for (i=0; i<So.E_ARY.Length; i++)
				{
					NumericUpDown nudTmp	= (NumericUpDown)tabPageTime.Controls[NM_NUMBOX_TIME + i.ToString()];
					So.E_ARY[i]				= (UInt16)nudTmp.Value;
				}
				for (i=0; i<So.F_ARY.Length; i++)
				{
					NumericUpDown nudTmp	= (NumericUpDown)tabPageTime.Controls[NM_NUMBOX_FREQ + i.ToString()];
					// A value with a fractional part (the box steps by 0.5) is stored in half-units
					// with bit 15 set, so 95.5 is stored as 191 + 32768 = 32959. Whole values are
					// stored directly, which requires them to stay below 32768 to remain
					// distinguishable.
					if (nudTmp.Value != System.Math.Floor(nudTmp.Value))
					{
						nVal				= (int)System.Math.Round((double)nudTmp.Value * 2.0d);	//Round((95.5) * 2.0d)
						nVal				+= 32768;
						So.F_ARY[i]			= (UInt16)nVal;
					}
					else
					{
						So.F_ARY[i]			= (UInt16)nudTmp.Value;
					}
				}
				for (i=0; i<So.I_ARY.Length; i++)
				{
					NumericUpDown nudTmp	= (NumericUpDown)tabPageTime.Controls[NM_NUMBOX_TIME_A + i.ToString()];
					So.I_ARY[i]				= (UInt16)nudTmp.Value;
				}
				for (i=0; i<So.L_ARY.Length; i++)
				{
					NumericUpDown nudTmp	= (NumericUpDown)tabPageTime.Controls[NM_NUMBOX_VOL + i.ToString()];
					So.L_ARY[i]				= (UInt16)nudTmp.Value;
				}
				for (i=0; i<So.O_ARY.Length; i++)
				{
					NumericUpDown nudTmp	= (NumericUpDown)tabPageTime.Controls[NM_NUMBOX_TIME_B + i.ToString()];
					So.O_ARY[i]				= (UInt16)nudTmp.Value;
				}

				int nDipCnt				= 0;
				// Per DIP set, the same controls CopyDip writes are read back in the same order
				// and with the reverse conversions.
				for (nDipCnt=0; nDipCnt<So.DS_ARY.Length; nDipCnt++)
				{
					TabControl tabCtrl		= getTabCtrl((short)nDipCnt);

					TabPage tabPageOth		= (TabPage)tabCtrl.Controls[NM_TABPAGE_DIP_OTH + nDipCnt.ToString()];
					ComboBox cmbVC 	= (ComboBox)tabPageOth.Controls["cmbVC_" + nDipCnt.ToString()];		So.DS_ARY[nDipCnt].AT_VC = XchgIntToBool(cmbVC.SelectedIndex);
					ComboBox cmbVD 	= (ComboBox)tabPageOth.Controls["cmbVD_" + nDipCnt.ToString()];		So.DS_ARY[nDipCnt].AT_VD = XchgIntToBool(cmbVD.SelectedIndex);
					ComboBox cmbVF 	= (ComboBox)tabPageOth.Controls["cmbVF_" + nDipCnt.ToString()];		So.DS_ARY[nDipCnt].AT_VF = (byte)cmbVF.SelectedIndex;
					ComboBox cmbVM 	= (ComboBox)tabPageOth.Controls["cmbVM_" + nDipCnt.ToString()];		So.DS_ARY[nDipCnt].AT_VM = XchgIntToBool(cmbVM.SelectedIndex);
					ComboBox cmbVP 	= (ComboBox)tabPageOth.Controls["cmbVP_" + nDipCnt.ToString()];		So.DS_ARY[nDipCnt].AT_VP = XchgIntToBool(cmbVP.SelectedIndex);
					ComboBox cmbVQ 	= (ComboBox)tabPageOth.Controls["cmbVQ_" + nDipCnt.ToString()];		So.DS_ARY[nDipCnt].AT_VQ = XchgIntToBool(cmbVQ.SelectedIndex);
					ComboBox cmbVR 	= (ComboBox)tabPageOth.Controls["cmbVR_" + nDipCnt.ToString()];		So.DS_ARY[nDipCnt].AT_VR = XchgIntToBool(cmbVR.SelectedIndex);

					TabPage tabPageSA		= (TabPage)tabCtrl.Controls[NM_TABPAGE_DIP_A + nDipCnt.ToString()];
					for(i=0; i<So.DS_ARY[nDipCnt].SA_ARY.Length; i++)
					{
						NumericUpDown sa_nb= (NumericUpDown)tabPageSA.Controls["sa_nb_" + nDipCnt.ToString()+"_"+i.ToString()];
						So.DS_ARY[nDipCnt].SA_ARY[i]	= (byte)sa_nb.Value;
					}

					TabPage tabPageSB		= (TabPage)tabCtrl.Controls[NM_TABPAGE_DIP_B + nDipCnt.ToString()];
					for(i=0; i<So.DS_ARY[nDipCnt].SB_ARY.Length; i++)
					{
						NumericUpDown sb_nb= (NumericUpDown)tabPageSB.Controls["sb_nb_" + nDipCnt.ToString()+"_" + i.ToString()];
						So.DS_ARY[nDipCnt].SB_ARY[i]	= (byte)sb_nb.Value;
					}

					TabPage tabPageSE		= (TabPage)tabCtrl.Controls[NM_TABPAGE_DIP_E + nDipCnt.ToString()];
					for(i=0; i<So.DS_ARY[nDipCnt].SE_ARY.Length; i++)
					{
						ComboBox se_cmb= (ComboBox)tabPageSE.Controls["se_cmb_" + nDipCnt.ToString()+"_"+i.ToString()];
						So.DS_ARY[nDipCnt].SE_ARY[i]	= (byte)se_cmb.SelectedIndex;
					}

					TabPage tabPageSF		= (TabPage)tabCtrl.Controls[NM_TABPAGE_DIP_S + nDipCnt.ToString()];
					for(i=0; i<So.DS_ARY[nDipCnt].SF_ARY.Length; i++)
					{
						ComboBox sf_cmb= (ComboBox)tabPageSF.Controls["sf_cmb_" + nDipCnt.ToString()+"_"+i.ToString()];
						So.DS_ARY[nDipCnt].SF_ARY[i]	= (byte)sf_cmb.SelectedIndex;
					}

					TabPage tabPageSS		= (TabPage)tabCtrl.Controls[NM_TABPAGE_DIP_M + nDipCnt.ToString()];
					for(i=0; i<So.DS_ARY[nDipCnt].SS_ARY.Length; i++)
					{
						ComboBox ss_cmb= (ComboBox)tabPageSS.Controls["ss_cmb_" + nDipCnt.ToString()+"_"+i.ToString()];
						So.DS_ARY[nDipCnt].SS_ARY[i] = XchgIntToBool(ss_cmb.SelectedIndex);
					}

					TabPage tabPageST		= (TabPage)tabCtrl.Controls[NM_TABPAGE_DIP_R + nDipCnt.ToString()];
					for(i=0; i<So.DS_ARY[nDipCnt].ST_ARY.Length; i++)
					{
						ComboBox st_cmb		= (ComboBox)tabPageST.Controls["st_cmb_" + nDipCnt.ToString()+"_"+i.ToString()];
						So.DS_ARY[nDipCnt].ST_ARY[i] = XchgIntToBool(st_cmb.SelectedIndex);
					}

					TabPage tabPageX		= (TabPage)tabCtrl.Controls[NM_TABPAGE_DIP_ON + nDipCnt.ToString()];
					for(i=0; i<So.DS_ARY[nDipCnt].X_ARY.Length; i++)
					{
						NumericUpDown xx_nb	= (NumericUpDown)tabPageX.Controls["xx_nb_" + nDipCnt.ToString()+"_" + i.ToString()];
						So.DS_ARY[nDipCnt].X_ARY[i]	= (byte)xx_nb.Value;
					}

					TabPage tabPageY		= (TabPage)tabCtrl.Controls[NM_TABPAGE_DIP_OFF + nDipCnt.ToString()];
					for(i=0; i<So.DS_ARY[nDipCnt].Y_ARY.Length; i++)
					{
						NumericUpDown yy_nb	= (NumericUpDown)tabPageY.Controls["yy_nb_" + nDipCnt.ToString()+"_" + i.ToString()];
						So.DS_ARY[nDipCnt].Y_ARY[i]	= (byte)yy_nb.Value;
					}

					TabPage tabPageZ		= (TabPage)tabCtrl.Controls[NM_TABPAGE_DIP_OPT + nDipCnt.ToString()];
					for(i=0; i<So.DS_ARY[nDipCnt].Z_ARY.Length; i++)
					{
						NumericUpDown zz_nb	= (NumericUpDown)tabPageZ.Controls["zz_nb_" + nDipCnt.ToString()+"_" + i.ToString()];
						So.DS_ARY[nDipCnt].Z_ARY[i]	= (byte)zz_nb.Value;
					}
				}

				// Reached only when every control was read without an exception.
				destSo = So;
				bRet = true;
			}
			catch {}
			return bRet;
		}

		// 印刷用配列
		private String[,] GetPrintSetAry()
		{
			// Placeholder that GetFormSet replaces through the ref parameter when it succeeds.
			SettingObj SoPrint = AppOrg.NewInitSetObj();
			{
				// Callers must handle a null result, which means the form could not be read.
				if (!GetFormSet(ref SoPrint))
				{
					MessageBox.Show("フォームの設定読込が失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return null;
				}
			}

			// 4911 rows = 31 fixed + 80 DTMF + 5×16 timing + 16 DIP × (7 + 9×32); adding rows
			// needs this size changed.
			String[,] arrayPrint = new String[4911, 2];
			try
			{
				arrayPrint[0, 0]	= "ATE0 or ATE1";
				arrayPrint[0, 1]	= XchgBoolToStr(SoPrint.ATE, "ATE1", "ATE0");
				arrayPrint[1, 0]	= "ATP or ATT";
				arrayPrint[1, 1]	= XchgBoolToStr(SoPrint.ATP_ATT, "ATP", "ATT");
				arrayPrint[2, 0]	= "ATS2";
				arrayPrint[2, 1]	= SoPrint.ATS2.ToString();
				arrayPrint[3, 0]	= "ATS3";
				arrayPrint[3, 1]	= SoPrint.ATS3.ToString();
				arrayPrint[4, 0]	= "ATS4";
				arrayPrint[4, 1]	= SoPrint.ATS4.ToString();
				arrayPrint[5, 0]	= "ATS5";
				arrayPrint[5, 1]	= SoPrint.ATS5.ToString();
				arrayPrint[6, 0]	= "ATS9";
				arrayPrint[6, 1]	= SoPrint.ATS9.ToString();
				arrayPrint[7, 0]	= "ATS10";
				arrayPrint[7, 1]	= SoPrint.ATS10.ToString();
				arrayPrint[8, 0]	= "ATS12";
				arrayPrint[8, 1]	= SoPrint.ATS12.ToString();
				arrayPrint[9, 0]	= "ATS25";
				arrayPrint[9, 1]	= SoPrint.ATS25.ToString();
				arrayPrint[10, 0]	= "ATS30";
				arrayPrint[10, 1]	= SoPrint.ATS30.ToString();
				arrayPrint[11, 0]	= "ATS38";
				arrayPrint[11, 1]	= SoPrint.ATS38.ToString();
				arrayPrint[12, 0]	= "ATS39";
				arrayPrint[12, 1]	= SoPrint.ATS39.ToString();
				arrayPrint[13, 0]	= "ATS40";
				arrayPrint[13, 1]	= SoPrint.ATS40.ToString();
				arrayPrint[14, 0]	= "ATS41";
				arrayPrint[14, 1]	= SoPrint.ATS41.ToString();
				arrayPrint[15, 0]	= "AT&C0 or AT&C1";
				arrayPrint[15, 1]	= XchgBoolToStr(SoPrint.AT_C, "AT&C1", "AT&C0");
				arrayPrint[16, 0]	= "AT&D0 or AT&D1";
				arrayPrint[16, 1]	= XchgBoolToStr(SoPrint.AT_D, "AT&D1", "AT&D0");
				arrayPrint[17, 0]	= "AT&K0 or AT&K3";
				arrayPrint[17, 1]	= ("AT&K" + SoPrint.AT_K.ToString());
				arrayPrint[18, 0]	= "AT&S0 or AT&S1";
				arrayPrint[18, 1]	= XchgBoolToStr(SoPrint.AT_S, "AT&S1", "AT&S0");
				arrayPrint[19, 0]	= "AT!P0";
				arrayPrint[19, 1]	= SoPrint.AT_P0.ToString();
				arrayPrint[20, 0]	= "AT!P1";
				arrayPrint[20, 1]	= SoPrint.AT_P1.ToString();
				arrayPrint[21, 0]	= "AT!T0";
				arrayPrint[21, 1]	= SoPrint.AT_T0.ToString();
				arrayPrint[22, 0]	= "AT!T1";
				arrayPrint[22, 1]	= SoPrint.AT_T1.ToString();
				arrayPrint[23, 0]	= "AT#CLS";
				arrayPrint[23, 1]	= SoPrint.AT_CLS.ToString();
				arrayPrint[24, 0]	= "AT#SPK0";
				arrayPrint[24, 1]	= SoPrint.AT_SPK0.ToString();
				arrayPrint[25, 0]	= "AT#SPK1";
				arrayPrint[25, 1]	= SoPrint.AT_SPK1.ToString();
				arrayPrint[26, 0]	= "AT#TC0";
				arrayPrint[26, 1]	= SoPrint.AT_TC0.ToString();
				arrayPrint[27, 0]	= "AT#TC1";
				arrayPrint[27, 1]	= SoPrint.AT_TC1.ToString();
				arrayPrint[28, 0]	= "AT#TG0";
				arrayPrint[28, 1]	= SoPrint.AT_TG0.ToString();
				arrayPrint[29, 0]	= "AT#TG1";
				arrayPrint[29, 1]	= SoPrint.AT_TG1.ToString();
				arrayPrint[30, 0]	= "AT#TL";
				arrayPrint[30, 1]	= SoPrint.AT_TL.ToString();

				// Running row index; each block below advances it, so block order fixes row
				// positions.
				int nCnt			= 31;
				int i;
				// Assumes DTMF_ARY holds at least 80 entries.
				for (i=0; i<80; i++, nCnt++)
				{
					arrayPrint[nCnt, 0]		= "AT&Z" + i.ToString();
					arrayPrint[nCnt, 1]		= SoPrint.DTMF_ARY[i].ToString();
				}

				String strPrefix		= "";
				for (i=0; i<5; i++)
				{
					switch (i)
					{
					case 0:		strPrefix = "AT!E";		break;
					case 1:		strPrefix = "AT!F";		break;
					case 2:		strPrefix = "AT!I";		break;
					case 3:		strPrefix = "AT!L";		break;
					case 4:		strPrefix = "AT!O";		break;
					}
					for (int j=0; j<16; nCnt++, j++)
					{
						arrayPrint[nCnt, 0]	= strPrefix + j.ToString();
						switch (i)
						{
						case 0:		arrayPrint[nCnt, 1] = SoPrint.E_ARY[j].ToString();		break;
						// F_ARY is printed in its stored encoding, so a box value of 95.5 prints
						// as 32959.
						case 1:		arrayPrint[nCnt, 1] = SoPrint.F_ARY[j].ToString();		break;
						case 2:		arrayPrint[nCnt, 1] = SoPrint.I_ARY[j].ToString();		break;
						case 3:		arrayPrint[nCnt, 1] = SoPrint.L_ARY[j].ToString();		break;
						case 4:		arrayPrint[nCnt, 1] = SoPrint.O_ARY[j].ToString();		break;
						}
					}
				}

				String strFldNm			= "";
				String strNumPrefix		= "";
				// Each DIP takes 295 rows, so DIP 0 starts at row 191 and DIP 15 ends at row 4910.
				for (i=0; i<16; i++)
				{
					strNumPrefix		= "（DIP " + i.ToString() + "） ";

					arrayPrint[nCnt, 0]		= strNumPrefix + "AT!VC";
					arrayPrint[nCnt, 1]		= XchgBoolToStr(SoPrint.DS_ARY[i].AT_VC, "1", "0");
					nCnt++;
					arrayPrint[nCnt, 0]		= strNumPrefix + "AT!VD";
					arrayPrint[nCnt, 1]		= XchgBoolToStr(SoPrint.DS_ARY[i].AT_VD, "1", "0");
					nCnt++;
					arrayPrint[nCnt, 0]		= strNumPrefix + "AT!VF";
					arrayPrint[nCnt, 1]		= SoPrint.DS_ARY[i].AT_VF.ToString();
					nCnt++;
					arrayPrint[nCnt, 0]		= strNumPrefix + "AT!VM";
					arrayPrint[nCnt, 1]		= XchgBoolToStr(SoPrint.DS_ARY[i].AT_VM, "1", "0");
					nCnt++;
					arrayPrint[nCnt, 0]		= strNumPrefix + "AT!VP";
					arrayPrint[nCnt, 1]		= XchgBoolToStr(SoPrint.DS_ARY[i].AT_VP, "1", "0");
					nCnt++;
					arrayPrint[nCnt, 0]		= strNumPrefix + "AT!VQ";
					arrayPrint[nCnt, 1]		= XchgBoolToStr(SoPrint.DS_ARY[i].AT_VQ, "1", "0");
					nCnt++;
					arrayPrint[nCnt, 0]		= strNumPrefix + "AT!VR";
					arrayPrint[nCnt, 1]		= XchgBoolToStr(SoPrint.DS_ARY[i].AT_VR, "1", "0");
					nCnt++;

					for (int j=0; j<9; j++)
					{
						switch (j)
						{
						case 0:		strFldNm = "AT!SA" ;	break;
						case 1:		strFldNm = "AT!SB" ;	break;
						case 2:		strFldNm = "AT!SE" ;	break;
						case 3:		strFldNm = "AT!SF" ;	break;
						case 4:		strFldNm = "AT!SS" ;	break;
						case 5:		strFldNm = "AT!ST" ;	break;
						case 6:		strFldNm = "AT!X" ;		break;
						case 7:		strFldNm = "AT!Y" ;		break;
						case 8:		strFldNm = "AT!Z" ;		break;
						}
						for (int k=0; k<32; nCnt++, k++)
						{
							arrayPrint[nCnt, 0]	= strNumPrefix + strFldNm + k.ToString();
							switch (j)
							{
							case 0:		arrayPrint[nCnt, 1] = SoPrint.DS_ARY[i].SA_ARY[k].ToString();		break;
							case 1:		arrayPrint[nCnt, 1] = SoPrint.DS_ARY[i].SB_ARY[k].ToString();		break;
							case 2:		arrayPrint[nCnt, 1] = SoPrint.DS_ARY[i].SE_ARY[k].ToString();		break;
							case 3:		arrayPrint[nCnt, 1] = SoPrint.DS_ARY[i].SF_ARY[k].ToString();		break;
							// Bool arrays print as "1" or "0".
							case 4:		arrayPrint[nCnt, 1] = XchgBoolToStr(SoPrint.DS_ARY[i].SS_ARY[k], "1", "0");		break;
							case 5:		arrayPrint[nCnt, 1] = XchgBoolToStr(SoPrint.DS_ARY[i].ST_ARY[k], "1", "0");		break;
							case 6:		arrayPrint[nCnt, 1] = SoPrint.DS_ARY[i].X_ARY[k].ToString();		break;
							case 7:		arrayPrint[nCnt, 1] = SoPrint.DS_ARY[i].Y_ARY[k].ToString();		break;
							case 8:		arrayPrint[nCnt, 1] = SoPrint.DS_ARY[i].Z_ARY[k].ToString();		break;
							}
						}
					}
				}
			}
			catch {}
			// After a swallowed exception the partly filled array is still returned, with null in
			// rows never reached.
			return arrayPrint;
		}

		// VX-80 に繋がっているか確認する
		private void OpenAndConnect(bool bBeforeClose, bool bConnChkOnly, int nRate)
		{
			// Port name must be chosen first; this exits before the busy flag or any shared state
			// is touched.
			if (string.IsNullOrEmpty(cmbBoxPort.Text))
			{
				MessageBox.Show("COMポートを指定してください。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			// Busy guard shared with CopyDip; returns without resetting anything another operation
			// is using.
			if (pb_bExec) { Console.Beep(); return; }

			// Clears leftovers from any earlier exchange so the waits below start from a known
			// state.
			pb_bExec			= true;
			pb_sWaitString		= "";
			pb_nOverResults		= OverResults.NOT_OVER;
			pb_StopReq			= StopReqStat.Off;

			bool bRet		= false; try
			{
				AddRecievedData(">> VX-80の接続確認 開始\n");

				// pb_bHiddenEx is held true only while the previous port is closed.
				pb_bHiddenEx = true;

				// 接続前のクローズが必要なら実行する
				if (bBeforeClose)
				{
					ComPortClose(false, false);

					ChgPortCtrlsEnabled(false);
					ChgDeviceCtrlsEnabled(false);
					this.Refresh();
				}

				pb_bHiddenEx = false;

				// Only a return of 1 counts as opened; any other result skips straight to cleanup
				// with no message here.
				if (ComPortOpen(cmbBoxPort.Text, nRate) == 1)
				{// ポートが正常に開かれたらVX-80からの応答を確認する
					// 接続確認のメーターを表示する
					ChgProgressBarStat(true, BAR_CONN_CHKING, 50, true);

					// 設定読込中にメッセージ出力可能状態にする
					pb_bHidden = true;

					// VX-80に"AT"送信（読込完了を待つ）
					bRet = WriteNeedResult2(3, "AT", zeroBytes, "OK", 3000, 2);

					{
						// 設定読込中にメッセージ出力可能状態にする
						pb_bHidden = true;
					}

					// 進捗バー増加
					ChgProgressBarStat(true, BAR_CONN_CHKING, 70, true);


					// VX-80のバージョンが 1.230以上であることを確認する
					if (bRet)
					{
						// Version check runs only after "AT" got "OK", so either failure gives the
						// same message.
						bRet = Chk1230AndGetVer();
					}

					if (!bRet)
					{
						// 接続確認NGのメッセージ表示
						MessageBox.Show("COMポートに接続されているVX-80が認識できません。\n接続ケーブル、電源等を確認してください。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}

					ChgProgressBarStat(true, BAR_CONN_CHK_FIN, 100, true);

					ChgPortCtrlsEnabled(true);
					// Port controls come back in either case; device controls only if the check
					// passed.
					ChgDeviceCtrlsEnabled(bRet);

					if (bRet)
					{
						AddRecievedData(">> VX-80の接続確認 完了\n");
					}
					else
					{
						AddRecievedData(">> VX-80の接続 確認できません\n");
					}
					// Logs pb_nRate, not the nRate argument passed in.
					AddRecievedData(">> COMポートは " + pb_nRate.ToString("#,##0") + "bps で開かれています\n");

					// 確認のみでないなら…
					if (bRet && !bConnChkOnly)
					{
						{
							// Lets the form process pending messages before the long settings
							// read.
							Application.DoEvents();

							AddRecievedData(">> 現在設定の読込 開始\n");

							ChgProgressBarStat(true, BAR_SET_READING, 0, true);

							// 設定読込中にメッセージ出力可能状態にする
							pb_bHidden = true;

							SettingObj	setObj = AppOrg.NewInitSetObj();

							//表示値読込
							bRet = ChkCurSpeed(false);
							if (bRet)
							{
								// RD0を求める
								bRet = GetRD0Data(ref setObj, BAR_SET_READING);
							}

							ChgProgressBarStat(true, BAR_SET_READING, 100, true);


							// 変数に保存したVX-80設定をフォームに反映する
							if (bRet)
							{
								bRet = SetFormSet(setObj);
							}


							if (bRet)
							{
								//各種コントロールの入力を許可（コピー機能用の情報も同期する）
								ChgSettingCtrlsEnabled(true);

								// 読込元を表示する
								toolStripStatusLblNoLoad.Text = "Last loaded：本体から";
							}

							if (!bRet)
							{
								// ユーザ操作で読込が中止されたか
								if (pb_StopReq == StopReqStat.On)
								{
									MessageBox.Show("VX-80からの設定読込を中止しました。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
								}
								else
								{
									MessageBox.Show("VX-80から設定を読み込めませんでした。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
								}
							}
							ChgProgressBarStat(true, BAR_SET_READ_FIN, 100, true);

							if (bRet)
							{
								AddRecievedData(">> 現在設定の読込 完了\n");
							}
							else
							{
								AddRecievedData(">> 現在設定の読込 完了しませんでした\n");
							}
						}
					}

					// Port name is saved whenever the port opened, even when the device check
					// failed.
					AppPub.SetStringReg(AppOrg.m_rrtRegRoot_Usr, AppOrg.m_sRegKey_Usr_Set, AppOrg.ST_REGVAL_COMPORT, cmbBoxPort.Text);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Port controls follow whether the port really stayed open after the failure.
				ChgPortCtrlsEnabled(serialPort1.IsOpen);
			}
			// Cleanup runs on every path past the busy guard, success or exception.
			ChgProgressBarStat(false, "", 0, false);		// 進捗バー非表示

			pb_bHiddenEx		= false;
			pb_bHidden			= false;
			pb_sWaitString		= "";
			pb_nOverResults		= OverResults.NOT_OVER;
			// Busy flag cleared last so no other operation starts before the shared fields are
			// reset.
			pb_bExec			= false;

		}

	}
}
