/*
 * Drives a VX-80 over AT-style command strings: it resets and saves the device, changes its serial
 * rate, plays tones, reads back the last tone string and writes a full settings set taken from the
 * form. Each entry point first checks the shared busy flag pb_bExec and, if it is clear, raises
 * it. It then resets the wait-state fields (pb_sWaitString, pb_nOverResults, pb_bHiddenEx and
 * others), sends each command through WriteNeedResult2, restores those fields and lowers pb_bExec.
 * A call made while another sequence holds the flag only beeps and returns. WriteFormSet reads the
 * form settings, confirms the device, reads its current settings, then sends only the values that
 * differ and ends with the save command.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.Deployment.Application;

namespace VX80App
{
	public partial class Form1 : Form
	{
		//--------------------------------------------------------------------------
		// まるごとお初期化
		//--------------------------------------------------------------------------
		private bool InitVX80()
		{
			// bRc stays false if WriteNeedResult2 throws, because the empty catch below swallows
			// the exception.
			bool bRc = false;
			// pb_bExec is the busy flag shared by every method here; while it is set, a second
			// call beeps and returns false without sending anything.
			if (pb_bExec == true)
			{
				System.Console.Beep();
				return false;
			}

			pb_bExec = true;
			pb_sWaitString = "";
			pb_nOverResults = OverResults.NOT_OVER;
			pb_bHiddenEx = true;
			try
			{
				// "AT&F&W" goes out as one command line, and "OK" is the reply passed as expected;
				// the method returns true only when WriteNeedResult2 reports success.
				bRc = WriteNeedResult2(0, "AT&F&W", zeroBytes, "OK", 8000, 2);
			}
			catch
			{
			}
			// This reset runs after success, failure or a swallowed exception, so the busy flag is
			// released on every path past the busy check.
			pb_sWaitString = "";
			pb_nOverResults = OverResults.NOT_OVER;
			pb_bHiddenEx = false;
			pb_bExec = false;

			return bRc;
		}

		//--------------------------------------------------------------------------
		// コンボボックス41の数値をbpsに変換する
		//--------------------------------------------------------------------------
		private int GetCmb41ToBps(int nComboIndex)
		{
			// -1 is the failure value: a negative index, an index outside Items (the exception is
			// caught) or text that does not parse all give -1.
			int nRet = -1;
			try
			{
				if (nComboIndex < 0) return nRet;
				// Worked example: an item reading "9,600 bps" becomes "9,600 " after removing
				// "bps", then "9600 " after removing commas, then "9600" after Trim, and parses to
				// 9600.
				string s = cmbATS41_ex.Items[nComboIndex].ToString();
				s = s.Replace("bps", "");
				s = s.Replace(",", "");
				s = s.Trim();
				int n;
				if (int.TryParse(s, out n)) nRet = n;
			}
			catch
			{
			}
			return nRet;
		}

		//--------------------------------------------------------------------------
		// VX-80の通信速度を設定する 戻り値：設定された通信速度
		//--------------------------------------------------------------------------
		private int ChgSerRateVX80(int nComboIndex)
		{
			// 0 means no rate was set; the parsed bps value is returned only after the device
			// accepts the command.
			int nRet = 0;
			if (pb_bExec == true)
			{
				System.Console.Beep();
				return 0;
			}

			pb_bExec = true;
			pb_sWaitString = "";
			pb_nOverResults = OverResults.NOT_OVER;
			pb_bHiddenEx = true;
			try
			{
				// This early return skips the common cleanup at the end, so the two flags are
				// lowered here by hand; the wait fields were already reset just above.
				if (nComboIndex < 0)
				{
					MessageBox.Show("通信速度を選択してください。",Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					pb_bHiddenEx = false;
					pb_bExec = false;
					return 0;
				}
				// The bps number parsed from the combo text is used only as the return value; the
				// command itself is built from the index.
				int nRateVal = GetCmb41ToBps(nComboIndex);
				if (nRateVal >= 0)
				{
					// The register value is the combo index times 16: index 3 sends "ATS41=48&W",
					// which sets the rate and saves in one line.
					nComboIndex = 16 * nComboIndex;
					if (WriteNeedResult2(2, "ATS41=" + nComboIndex.ToString() + "&W",zeroBytes, "OK", 5000, 2))
					{
						nRet = nRateVal;
					}
				}
				else
				{
					// A negative result from GetCmb41ToBps means the item text was not numeric,
					// and nothing is sent to the device.
					MessageBox.Show("選択した値を数値に変換できませんでした。\nもう一度行ってください。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (Exception e)
			{
				// The exception text is shown to the user, and nRet stays 0.
				MessageBox.Show(e.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			pb_sWaitString = "";
			pb_nOverResults = OverResults.NOT_OVER;
			pb_bHiddenEx = false;
			pb_bExec = false;
			return nRet;
		}

		//--------------------------------------------------------------------------
		// VX-80の発音
		//--------------------------------------------------------------------------
		public void outputVTS(bool isTone, string sParamVTS)
		{
			if (pb_bExec == true)
			{
				System.Console.Beep();
				return ;
			}

			// Whitespace-only input counts as empty. The caller must pass a non-null string, since
			// Trim is called on it before the check.
			if (string.IsNullOrEmpty(sParamVTS.Trim()))
			{
				MessageBox.Show("音の指定がありません。",Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return ;
			}

			// A positive pb_nRate and a non-empty pb_s1230Ver together serve as the
			// connected-device check; both must hold before anything is sent.
			if ( pb_nRate <= 0 || string.IsNullOrEmpty( pb_s1230Ver ))
			{
				MessageBox.Show("エラー : VX-80が正常に接続されているかご確認ください。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			pb_bExec = true;
			pb_sWaitString = "";
			pb_nOverResults = OverResults.NOT_OVER;
			pb_bHiddenEx = true;
			// These wait-mode fields are cleared so that no mode left over from an earlier
			// sequence carries into this send.
			pb_nWaitNum = -1;
			pb_bHexWait = false;
			pb_bWaitDTMF28 = false;
			try
			{
				// isTone picks the command prefix: false sends "AT#VTS=" and true sends
				// "AT#VTS12=". Both wait for "VCON", and the result is discarded.
				if (isTone == false) {
					WriteNeedResult2(0, "AT#VTS=" + sParamVTS.Trim(), zeroBytes, "VCON", 5000, 2);
				}else{
					WriteNeedResult2(0, "AT#VTS12="+ sParamVTS.Trim(), zeroBytes, "VCON", 5000, 2);
				}
			}
			catch
			{
			}
			pb_sWaitString = "";
			pb_nOverResults = OverResults.NOT_OVER;
			pb_bHiddenEx = false;
			pb_bExec = false;
		}

		//--------------------------------------------------------------------------
		// VX-80の一番最後の発音を取得する
		//--------------------------------------------------------------------------
		public string getLastVTS()
		{
			// An empty string is returned when the device is busy, is not connected, the query
			// fails or an exception occurs.
			string sRet = "";
			if (pb_bExec == true)
			{
				System.Console.Beep();
				return sRet;
			}

			if ( pb_nRate <= 0 || string.IsNullOrEmpty( pb_s1230Ver ))
			{
				MessageBox.Show("エラー : VX-80が正常に接続されているかご確認ください。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return sRet;
			}

			pb_bExec = true;
			pb_sWaitString = "";
			pb_nOverResults = OverResults.NOT_OVER;
			pb_nWaitNum = -1;
			pb_bHexWait = false;
			try
			{
				// pb_bWaitDTMF28 is raised only around this one query. On success the answer is
				// read from pb_sDTMF28, a field that this method does not fill itself.
				pb_bWaitDTMF28 = true;
				bool isSuccess = WriteNeedResult2(2, "AT&ZN?", zeroBytes, AppOrg.DTMF28_1230_OK_DAMMY, 3000, 2);
				pb_bWaitDTMF28 = false;
				if (isSuccess)
				{
					sRet = pb_sDTMF28;
				}
			}
			catch
			{
			}
			pb_sWaitString = "";
			pb_nOverResults = OverResults.NOT_OVER;
			// pb_bHiddenEx is cleared here even though this method did not set it at the start.
			pb_bHiddenEx = false;
			// The flag is lowered again because an exception inside the send would have skipped
			// the reset right after it.
			pb_bWaitDTMF28 = false;
			pb_bExec = false;

			return sRet;
		}

		/// <summary>
		/// Writes the form's settings to the device in stages. Stage one checks the connection,
		/// stage two reads the current device settings and compares them with the form, and stage
		/// three sends each differing value and finishes with the save command.
		/// </summary>
		private void WriteFormSet()
		{
			// MAX_WRITED is the divisor for the progress percentage. After all 16 blocks, nProg
			// reaches 190 + 16 × (7 + 9 × 32) = 4910, and 4910 × 100 / 5000 = 98 with integer
			// division, which matches the 98 set just before the save step.
			const int MAX_WRITED = 5000;
			if (pb_bExec == true)
			{
				System.Console.Beep();
				return;
			}
			pb_bExec = true;
			// The stop request is cleared at the start, so a stop left over from an earlier run
			// cannot abort this one.
			pb_StopReq = StopReqStat.Off;
			pb_sWaitString = "";
			pb_nOverResults = OverResults.NOT_OVER;

			
			SettingObj so = AppOrg.NewInitSetObj();
			// so holds the values read from the form. The busy flag is released here because this
			// return skips the cleanup at the end.
			if( ! GetFormSet(ref so) )
			{
				MessageBox.Show( "フォームの設定読込が失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
				pb_bExec = false;
				return;
			}

			bool bChgRate = false;	//読込み速度ラジオボタン変更
			int nRate = 0;
			bool bInit = false;		// VX-80の接続状態
			bool bWriteStart = false;	//書込みを開始したか？

			try
			{
				ChgProgressBarStat(true, BAR_CONN_CHKING, 50, true);
				// The connection result is also passed to ChgDeviceCtrlsEnabled below, which
				// enables or disables the device controls to match.
				bInit = Chk1230AndGetVer();
				if (bInit == false)
				{
					MessageBox.Show( "COMポートに接続されているVX-80が認識できません。\n接続ケーブル、電源等を確認してください。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
				}
				ChgProgressBarStat( true, BAR_CONN_CHK_FIN, 100, true );

				ChgDeviceCtrlsEnabled( bInit );

				SettingObj soVX80 = AppOrg.NewInitSetObj();
				pb_bHidden = true;
				if ( bInit )
				{
					AddRecievedData(">> VX-80の接続確認 完了\n");

					AddRecievedData(">> 現在設定の確認 開始\n");
					ChgProgressBarStat( true, BAR_CUR_SET_CHKING, 0, true );
					// ChkWriteBefore returns a rate, and 0 counts as failure. nRate is kept and is
					// copied to pb_nInt at the end, but only when the rate register was changed.
					nRate = ChkWriteBefore( so );
					if ( nRate == 0 ) bInit = false;

					// GetRD0Data fills soVX80 with the device's current values. Every later write
					// compares so against soVX80 and sends only the differences.
					if (bInit)
						bInit = GetRD0Data( ref soVX80, BAR_CUR_SET_CHKING );	//現在設定取得
					
					if (!bInit)
					{
						// The message tells a user stop apart from a read error.
						if ( pb_StopReq == StopReqStat.On )
							MessageBox.Show( "VX-80の現在設定確認を中止しました。 ", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
						else
							MessageBox.Show( "VX-80の現在設定を確認できませんでした。 ", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
					}
					ChgProgressBarStat( true, BAR_CUR_SET_CHKING, 100, true );
					ChgProgressBarStat( true, BAR_CUR_SET_CHK_FIN, 100, true );

					if (bInit)
					{
						AddRecievedData(">> 現在設定の確認 完了\n");
						AddRecievedData(">> 設定書込 開始\n");
					}
					else
						AddRecievedData(">> 現在設定の確認 完了しませんでした\n");
				}
				else
					AddRecievedData(">> VX-80の接続 確認できません\n");

				if ( bInit )
				{
					// bWriteStart records that the device may now be partly changed. The final
					// message choice depends on it.
					bWriteStart = true;
					pb_bMaxResSpeed = true;
					pb_sWaitString = "";
					pb_nOverResults = OverResults.NOT_OVER;
					pb_nWaitNum = -1;
					pb_bHexWait = false;
					pb_bWaitDTMF28 = false;
					bool bATE_true = false;

					int nProg = 1;
					//セットする値を入力
					ChgProgressBarStat(true, BAR_SET_WRITING, (nProg * 100) / MAX_WRITED ,true);

					// If echo is on in the device, it is turned off first with ATE0. bATE_true is
					// set only when ATE0 succeeded and the form also wants echo on, so echo can be
					// turned back on even if a later write fails.
					if (bInit && soVX80.ATE)
					{
						bInit = WriteNeedResult2(2, "ATE0", zeroBytes, "OK", 3000, 2);
						if (bInit)
						{
							if ( so.ATE )
								bATE_true = true;
						}
					}
					// Each step runs only while bInit is still true, so the first failed write
					// skips every remaining step. A value from so is sent only when it differs
					// from soVX80.
					if ( bInit )
					{
						// ATP_ATT is a single boolean that picks between two commands: true sends
						// "ATP" and false sends "ATT".
						if (so.ATP_ATT != soVX80.ATP_ATT)
						{
							if (so.ATP_ATT)
								bInit = WriteNeedResult2(2, "ATP", zeroBytes, "OK", 3000, 2);
							else
								bInit = WriteNeedResult2(2, "ATT", zeroBytes, "OK", 3000, 2);
						}
					}
					if (bInit)
					{
						if (so.ATS2 != soVX80.ATS2)
							bInit = WriteNeedResult2(2, "ATS2=" + so.ATS2.ToString(), zeroBytes, "OK", 3000, 2);
					}
					if (bInit)
					{
						if (so.ATS3 != soVX80.ATS3)
							bInit = WriteNeedResult2(2, "ATS3=" + so.ATS3.ToString(), zeroBytes, "OK", 3000, 2);
					}
					if (bInit)
					{
						if (so.ATS4 != soVX80.ATS4)
							bInit = WriteNeedResult2(2, "ATS4=" + so.ATS4.ToString(), zeroBytes, "OK", 3000, 2);
					}
					if (bInit)
					{
						if (so.ATS5 != soVX80.ATS5)
							bInit = WriteNeedResult2(2, "ATS5=" + so.ATS5.ToString(), zeroBytes, "OK", 3000, 2);
					}

					nProg = 5;
					ChgProgressBarStat(true, BAR_SET_WRITING, (nProg * 100) / MAX_WRITED, true);
					if (bInit)
					{
						if (so.ATS9 != soVX80.ATS9)
							bInit = WriteNeedResult2(2, "ATS9=" + so.ATS9.ToString(), zeroBytes, "OK", 3000, 2);
					}
					if (bInit)
					{
						if (so.ATS10 != soVX80.ATS10)
							bInit = WriteNeedResult2(2, "ATS10=" + so.ATS10.ToString(), zeroBytes, "OK", 3000, 2);
					}
					if (bInit)
					{
						if (so.ATS12 != soVX80.ATS12)
							bInit = WriteNeedResult2(2, "ATS12=" + so.ATS12.ToString(), zeroBytes, "OK", 3000, 2);
					}
					if (bInit)
					{
						if (so.ATS25 != soVX80.ATS25)
							bInit = WriteNeedResult2(2, "ATS25=" + so.ATS25.ToString(), zeroBytes, "OK", 3000, 2);
					}
					if (bInit)
					{
						if (so.ATS30 != soVX80.ATS30)
							bInit = WriteNeedResult2(2, "ATS30=" + so.ATS30.ToString(), zeroBytes, "OK", 3000, 2);
					}

					nProg = 10;
					ChgProgressBarStat(true, BAR_SET_WRITING, (nProg * 100) / MAX_WRITED, true);
					if (bInit)
					{
						if (so.ATS38 != soVX80.ATS38)
							bInit = WriteNeedResult2(2, "ATS38=" + so.ATS38.ToString(), zeroBytes, "OK", 3000, 2);
					}
					if (bInit)
					{
						if (so.ATS39 != soVX80.ATS39)
							bInit = WriteNeedResult2(2, "ATS39=" + so.ATS39.ToString(), zeroBytes, "OK", 3000, 2);
					}
					if (bInit)
					{
						if (so.ATS40 != soVX80.ATS40)
							bInit = WriteNeedResult2(2, "ATS40=" + so.ATS40.ToString(), zeroBytes, "OK", 3000, 2);
					}

					nProg = 15;
					ChgProgressBarStat(true, BAR_SET_WRITING, (nProg * 100) / MAX_WRITED, true);
					// A stop request is checked between groups. Setting bInit false skips all
					// remaining writes, just as a failure does.
					if (pb_StopReq == StopReqStat.On) bInit = false;
					if (bInit)
					{
						// XchgBoolToStr maps the boolean to "1" or "0", so AT_C true sends
						// "AT&C1".
						if (so.AT_C != soVX80.AT_C)
							bInit = WriteNeedResult2(2, "AT&C" + XchgBoolToStr(so.AT_C, "1", "0"), zeroBytes, "OK", 3000, 2);
					}
					if (bInit)
					{
						if (so.AT_D != soVX80.AT_D)
							bInit = WriteNeedResult2(2, "AT&D" + XchgBoolToStr(so.AT_D, "1", "0"), zeroBytes, "OK", 3000, 2);
					}
					if (bInit)
					{
						if (so.AT_S != soVX80.AT_S)
							bInit = WriteNeedResult2(2, "AT&S" + XchgBoolToStr(so.AT_S, "1", "0"), zeroBytes, "OK", 3000, 2);
					}
					if (bInit)
					{
						if (so.AT_P0 != soVX80.AT_P0)
							bInit = WriteNeedResult2(2, "AT!P0=" + so.AT_P0.ToString(), zeroBytes, "OK", 3000, 2);
					}
					if (bInit)
					{
						if (so.AT_P1 != soVX80.AT_P1)
							bInit = WriteNeedResult2(2, "AT!P1=" + so.AT_P1.ToString(), zeroBytes, "OK", 3000, 2);
					}

					nProg = 20;
					ChgProgressBarStat(true, BAR_SET_WRITING, (nProg * 100) / MAX_WRITED, true);
					if (bInit)
					{
						if (so.AT_T0 != soVX80.AT_T0)
							bInit = WriteNeedResult2(2, "AT!T0=" + so.AT_T0.ToString(), zeroBytes, "OK", 3000, 2);
					}
					if (bInit)
					{
						if (so.AT_T1 != soVX80.AT_T1)
							bInit = WriteNeedResult2(2, "AT!T1=" + so.AT_T1.ToString(), zeroBytes, "OK", 3000, 2);
					}
					if (bInit)
					{
						if (so.AT_CLS != soVX80.AT_CLS)
							bInit = WriteNeedResult2(2, "AT#CLS=" + so.AT_CLS.ToString(), zeroBytes, "OK", 3000, 2);
					}
					if (bInit)
					{
						if (so.AT_SPK0 != soVX80.AT_SPK0)
							bInit = WriteNeedResult2(2, "AT#SPK0=" + so.AT_SPK0.ToString(), zeroBytes, "OK", 3000, 2);
					}
					if (bInit)
					{
						if (so.AT_SPK1 != soVX80.AT_SPK1)
							bInit = WriteNeedResult2(2, "AT#SPK1=" + so.AT_SPK1.ToString(), zeroBytes, "OK", 3000, 2);
					}

					nProg = 25;
					ChgProgressBarStat(true, BAR_SET_WRITING, (nProg * 100) / MAX_WRITED, true);
					if (bInit)
					{
						if (so.AT_TC0 != soVX80.AT_TC0)
							bInit = WriteNeedResult2(2, "AT#TC0=" + so.AT_TC0.ToString(), zeroBytes, "OK", 3000, 2);
					}
					if (bInit)
					{
						if (so.AT_TC1 != soVX80.AT_TC1)
							bInit = WriteNeedResult2(2, "AT#TC1=" + so.AT_TC1.ToString(), zeroBytes, "OK", 3000, 2);
					}
					if (bInit)
					{
						if (so.AT_TG0 != soVX80.AT_TG0)
							bInit = WriteNeedResult2(2, "AT#TG0=" + so.AT_TG0.ToString(), zeroBytes, "OK", 3000, 2);
					}
					if (bInit)
					{
						if (so.AT_TG1 != soVX80.AT_TG1)
							bInit = WriteNeedResult2(2, "AT#TG1=" + so.AT_TG1.ToString(), zeroBytes, "OK", 3000, 2);
					}
					if (bInit)
					{
						if (so.AT_TL != soVX80.AT_TL)
							bInit = WriteNeedResult2(2, "AT#TL=" + so.AT_TL.ToString(), zeroBytes, "OK", 3000, 2);
					}

					nProg = 30;
					ChgProgressBarStat(true, BAR_SET_WRITING, (nProg * 100) / MAX_WRITED, true);


					// n, n2 and n3 are loop counters that are reused across the array stages
					// below.
					int n,n2,n3;
					string s = "";
					string s2 = "";
					if (pb_StopReq == StopReqStat.On) bInit = false;
					if ( bInit )
					{
						s = "AT&Z";
						// This loop covers DTMF_ARY entries 0 to 79. For example, a differing
						// entry 5 sends "AT&Z5=" followed by its value, and the loop stops at the
						// first failure.
						for (n = 0; n < 80; n++)
						{
							if (so.DTMF_ARY[n] != soVX80.DTMF_ARY[n])
							{
								bInit = WriteNeedResult2(2, s + n + "=" + so.DTMF_ARY[n], zeroBytes, "OK", 3000, 2);
							}
							if (bInit == false) break;
						}
					}

					// Progress jumps from 30 to 110, one step for each of the 80 DTMF entries.
					nProg = 110;
					ChgProgressBarStat(true, BAR_SET_WRITING, (nProg * 100) / MAX_WRITED, true);
					if (pb_StopReq == StopReqStat.On) bInit = false;
					if ( bInit )
					{
						// There are five 16-entry arrays, each with its own prefix. n2 selects
						// both the prefix here and the array in the inner switch, so the two
						// switches must keep the same case order.
						for (n2 = 0; n2 < 5; n2++)
						{
							switch (n2)
							{
								case 0:
									s = "AT!E";
									break;
								case 1:
									s = "AT!F";
									break;
								case 2:
									s = "AT!I";
									break;
								case 3:
									s = "AT!L";
									break;
								case 4:
									s = "AT!O";
									break;
							}

							for (n = 0; n < 16; n++)
							{
								switch (n2)
								{
									case 0:
										if (so.E_ARY[n] != soVX80.E_ARY[n])
											bInit = WriteNeedResult2(2, s + n + "=" + so.E_ARY[n], zeroBytes, "OK", 3000, 2);
										break;
									case 1:
										if (so.F_ARY[n] != soVX80.F_ARY[n])
											bInit = WriteNeedResult2(2, s + n + "=" + so.F_ARY[n], zeroBytes, "OK", 3000, 2);
										break;
									case 2:
										if (so.I_ARY[n] != soVX80.I_ARY[n])
											bInit = WriteNeedResult2(2, s + n + "=" + so.I_ARY[n], zeroBytes, "OK", 3000, 2);
										break;
									case 3:
										if (so.L_ARY[n] != soVX80.L_ARY[n])
											bInit = WriteNeedResult2(2, s + n + "=" + so.L_ARY[n], zeroBytes, "OK", 3000, 2);
										break;
									case 4:
										if (so.O_ARY[n] != soVX80.O_ARY[n])
											bInit = WriteNeedResult2(2, s + n + "=" + so.O_ARY[n], zeroBytes, "OK", 3000, 2);
										break;
								}

								if (bInit == false) break;
							}
							// nProg advances 16 per array, so after five arrays 110 + 5 × 16 =
							// 190, the value set next.
							nProg += 16;
							ChgProgressBarStat(true, BAR_SET_WRITING, (nProg * 100) / MAX_WRITED, true);

							if (pb_StopReq == StopReqStat.On) bInit = false;
							if (bInit == false) break;
						}
					}

					nProg = 190;
					ChgProgressBarStat(true, BAR_SET_WRITING, (nProg * 100) / MAX_WRITED, true);
					if (pb_StopReq == StopReqStat.On) bInit = false;
					if (bInit)
					{
						// For each of the 16 blocks, "AT!W=n" is sent every time without
						// comparison, before that block's compared writes. A failure here ends the
						// block loop.
						s = "AT!W=";
						for (n = 0; n < 16; n++)
						{
							bInit = WriteNeedResult2(2, s + n, zeroBytes, "OK", 3000, 2);
							if (bInit == false) break;

							if (bInit && so.DS_ARY[n].AT_VC != soVX80.DS_ARY[n].AT_VC)
								bInit = WriteNeedResult2(2, "AT!VC=" + XchgBoolToStr(so.DS_ARY[n].AT_VC, "1", "0"), zeroBytes, "OK", 3000, 2);
							if (bInit && so.DS_ARY[n].AT_VD != soVX80.DS_ARY[n].AT_VD)
								bInit = WriteNeedResult2(2, "AT!VD=" + XchgBoolToStr(so.DS_ARY[n].AT_VD, "1", "0"), zeroBytes, "OK", 3000, 2);
							if (bInit && so.DS_ARY[n].AT_VF != soVX80.DS_ARY[n].AT_VF)
								bInit = WriteNeedResult2(2, "AT!VF=" + so.DS_ARY[n].AT_VF.ToString(), zeroBytes, "OK", 3000, 2);
							if (bInit && so.DS_ARY[n].AT_VM != soVX80.DS_ARY[n].AT_VM)
								bInit = WriteNeedResult2(2, "AT!VM=" + XchgBoolToStr(so.DS_ARY[n].AT_VM, "1", "0"), zeroBytes, "OK", 3000, 2);
							if (bInit && so.DS_ARY[n].AT_VP != soVX80.DS_ARY[n].AT_VP)
								bInit = WriteNeedResult2(2, "AT!VP=" + XchgBoolToStr(so.DS_ARY[n].AT_VP, "1", "0"), zeroBytes, "OK", 3000, 2);
							if (bInit && so.DS_ARY[n].AT_VQ != soVX80.DS_ARY[n].AT_VQ)
								bInit = WriteNeedResult2(2, "AT!VQ=" + XchgBoolToStr(so.DS_ARY[n].AT_VQ, "1", "0"), zeroBytes, "OK", 3000, 2);
							if (bInit && so.DS_ARY[n].AT_VR != soVX80.DS_ARY[n].AT_VR)
								bInit = WriteNeedResult2(2, "AT!VR=" + XchgBoolToStr(so.DS_ARY[n].AT_VR, "1", "0"), zeroBytes, "OK", 3000, 2);

							// The progress step is 7 per block for the seven AT!V flags, then 32
							// for each array below.
							nProg += 7;
							ChgProgressBarStat(true, BAR_SET_WRITING, (nProg * 100) / MAX_WRITED, true);
							if (bInit == false) break;

							// Each block has nine 32-entry arrays. SS and ST hold booleans and go
							// through XchgBoolToStr; the other seven are sent as their string
							// form.
							for (n2 = 0; n2 < 9; n2++)
							{
								switch (n2)
								{
									case 0:
										s2 = "AT!SA";
										break;
									case 1:
										s2 = "AT!SB";
										break;
									case 2:
										s2 = "AT!SE";
										break;
									case 3:
										s2 = "AT!SF";
										break;
									case 4:
										s2 = "AT!SS";
										break;
									case 5:
										s2 = "AT!ST";
										break;
									case 6:
										s2 = "AT!X";
										break;
									case 7:
										s2 = "AT!Y";
										break;
									case 8:
										s2 = "AT!Z";
										break;
								}

								for (n3 = 0; n3 < 32; n3++)
								{
									switch (n2)
									{
										case 0:
											if ( so.DS_ARY[n].SA_ARY[n3] != soVX80.DS_ARY[n].SA_ARY[n3] )
											{
												bInit = WriteNeedResult2(2, s2 + n3 + "=" + so.DS_ARY[n].SA_ARY[n3], zeroBytes, "OK", 3000, 2);
											}
											break;
										case 1:
											if (so.DS_ARY[n].SB_ARY[n3] != soVX80.DS_ARY[n].SB_ARY[n3])
											{
												bInit = WriteNeedResult2(2, s2 + n3 + "=" + so.DS_ARY[n].SB_ARY[n3], zeroBytes, "OK", 3000, 2);
											}
											break;
										case 2:
											if (so.DS_ARY[n].SE_ARY[n3] != soVX80.DS_ARY[n].SE_ARY[n3])
												bInit = WriteNeedResult2(2, s2 + n3 + "=" + so.DS_ARY[n].SE_ARY[n3], zeroBytes, "OK", 3000, 2);
											break;
										case 3:
											if (so.DS_ARY[n].SF_ARY[n3] != soVX80.DS_ARY[n].SF_ARY[n3])
											{
												bInit = WriteNeedResult2(2, s2 + n3 + "=" + so.DS_ARY[n].SF_ARY[n3], zeroBytes, "OK", 3000, 2);
											}
											break;
										case 4:
											if (so.DS_ARY[n].SS_ARY[n3] != soVX80.DS_ARY[n].SS_ARY[n3])
											{
												bInit = WriteNeedResult2(2, s2 + n3 + "=" + XchgBoolToStr(so.DS_ARY[n].SS_ARY[n3], "1", "0"), zeroBytes, "OK", 3000, 2);
											}
											break;
										case 5:
											if (so.DS_ARY[n].ST_ARY[n3] != soVX80.DS_ARY[n].ST_ARY[n3])
											{
												bInit = WriteNeedResult2(2, s2 + n3 + "=" + XchgBoolToStr(so.DS_ARY[n].ST_ARY[n3], "1", "0"), zeroBytes, "OK", 3000, 2);
											}
											break;
										case 6:
											if (so.DS_ARY[n].X_ARY[n3] != soVX80.DS_ARY[n].X_ARY[n3])
											{
												bInit = WriteNeedResult2(2, s2 + n3 + "=" + so.DS_ARY[n].X_ARY[n3], zeroBytes, "OK", 3000, 2);
											}
											break;
										case 7:
											if (so.DS_ARY[n].Y_ARY[n3] != soVX80.DS_ARY[n].Y_ARY[n3])
											{
												bInit = WriteNeedResult2(2, s2 + n3 + "=" + so.DS_ARY[n].Y_ARY[n3], zeroBytes, "OK", 3000, 2);
											}
											break;
										case 8:
											if (so.DS_ARY[n].Z_ARY[n3] != soVX80.DS_ARY[n].Z_ARY[n3])
											{
												bInit = WriteNeedResult2(2, s2 + n3 + "=" + so.DS_ARY[n].Z_ARY[n3], zeroBytes, "OK", 3000, 2);
											}
											break;
									}
									if (bInit == false) break;
								}
								nProg += 32;
								ChgProgressBarStat(true, BAR_SET_WRITING, (nProg * 100) / MAX_WRITED, true);
								if (pb_StopReq == StopReqStat.On) bInit = false;
								if (bInit == false) break;
							}
							// This passes an inner failure or stop up and out of the block loop.
							if (bInit == false) break;
						}
					}

					// When every write succeeded and the form wants echo, ATE1 decides the result.
					// After a failure, if ATE0 had been sent and the form wants echo (bATE_true),
					// ATE1 is still sent, its result is ignored and bInit stays false.
					if (bInit && so.ATE)
					{
						bInit = WriteNeedResult2(2, "ATE1", zeroBytes, "OK", 3000, 2);
					}
					else if (bATE_true)
					{
						WriteNeedResult2(2, "ATE1", zeroBytes, "OK", 3000, 2);
					}

					//ATS41とAT&Wは、このタイミングでなければならない。
					ChgProgressBarStat(true, BAR_SET_WRITING, 98, true);
					// The save happens only when everything before it succeeded, so a failed or
					// stopped write never saves. A differing ATS41 is sent together with &W;
					// otherwise plain AT&W is sent. bChgRate is set only when the rate command
					// succeeded.
					if (pb_StopReq == StopReqStat.On) bInit = false;
					if (bInit)
					{
						if (so.ATS41 != soVX80.ATS41)
						{
							bInit = WriteNeedResult2(2, "ATS41=" + so.ATS41.ToString() + "&W", zeroBytes, "OK", 4000, 2);
							if (bInit) bChgRate = true;
						}
						else
						{
							bInit = WriteNeedResult2(2, "AT&W", zeroBytes, "OK", 3800, 2);
						}
					}
					ChgProgressBarStat(true, BAR_SET_WRITING, 100, true);
					ChgProgressBarStat(true, BAR_SET_WRITE_FIN, 100, true);

				}

			}
			catch
			{
				// Any exception counts as a failure, and the cleanup below still runs.
				bInit = false;
			}

			// The progress bar is hidden and all wait-mode fields are reset no matter how the
			// write ended.
			ChgProgressBarStat( false, "", 0, false );
			pb_bMaxResSpeed = false;
			pb_nWaitNum = -1;
			pb_bHexWait = false;
			pb_bWaitDTMF28 = false;
			pb_bHiddenEx = false;
			// When the rate was changed, the rate from ChkWriteBefore goes to pb_nInt and
			// pb_bHidden stays true; otherwise pb_bHidden is cleared.
			if ( bChgRate == true ) pb_nInt = nRate; else pb_bHidden = false;
			pb_sWaitString = "";
			pb_nOverResults = OverResults.NOT_OVER;

			// bInit true means the whole write and save succeeded. bWriteStart without bInit means
			// a partial write, reported as either a stop or an error. Neither means nothing was
			// written.
			if ( bInit )
			{
				AddRecievedData(">> 設定書込 完了\n");
				MessageBox.Show( "VX-80への書込は正常に終了しました。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information );
			}
			else if ( bWriteStart )
			{
				AddRecievedData(">> 設定書込 完了しませんでした\n");
				if ( pb_StopReq == StopReqStat.On )
					MessageBox.Show( "VX-80への書込を中止しました。\n\n書込中に中止した場合、保存コマンドを送信していないので\n本体に保存はされていませんが、途中まで設定が変更されています。\n本体を元の設定に戻すには電源を入れ直してください。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
				else
					MessageBox.Show( "VX-80への書込はエラーで中止しました。\n\n書込中に中止になった場合、保存コマンドを送信していないので\n本体に保存はされていませんが、途中まで設定が変更されています。\n本体を元の設定に戻すには電源を入れ直してください。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
			else
			{
				MessageBox.Show( "VX-80への書込は実行されませんでした。 ", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}

			// The busy flag is released last, after any message box has been closed.
			pb_bExec = false;
		}
	}
}
