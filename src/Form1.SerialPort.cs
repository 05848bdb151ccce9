/*
 * Drives a serial-port conversation with a connected device from the main form: opening and
 * closing the port, sending text commands or chunked binary data, and waiting for each reply.
 * WriteNeedResult sends one command, then sleeps and pumps messages until the shared
 * pb_sWaitString changes from the expected reply to a result code or a poll limit runs out.
 * WriteNeedResult2 wraps it with retries. GetRD0Data builds a SettingObj from a long fixed
 * sequence of queries through WriteNeedResult2, reading each numeric answer from pb_sNum. It needs
 * pb_s1230Ver to be filled first, which Chk1230AndGetVer clears and then queries for with ATI3.
 * The load and closing handlers set up the layout and port list, restore saved settings from a
 * file and close the port on exit.
 */
using System;
using System.Xml.Serialization;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;

namespace VX80App
{
	/// <summary>
	/// Form1 の抜粋の概要の説明です。
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		private RichTextBox	richTextBox1;
		private SerialPort	serialPort1;
		private System.Windows.Forms.Timer	timer1;
		private ToolStripTextBox txtBoxCmd;
		private Panel panelWaitBox;
		private Panel	panelNoDip;
		private Panel	panelDip;
		private TabControl tabCtrlDip0;
		private TabControl tabCtrlDip15;
		private TabControl tabCtrlDip14;
		private TabControl tabCtrlDip13;
		private TabControl tabCtrlDip12;
		private TabControl tabCtrlDip11;
		private TabControl tabCtrlDip10;
		private TabControl tabCtrlDip9;
		private TabControl tabCtrlDip8;
		private TabControl tabCtrlDip7;
		private TabControl tabCtrlDip6;
		private TabControl tabCtrlDip5;
		private TabControl tabCtrlDip4;
		private TabControl tabCtrlDip3;
		private TabControl tabCtrlDip2;
		private TabControl tabCtrlDip1;
		private ToolStripComboBox cmbBoxPort;

		public bool		pb_bExec;			// 蛍佚曝嗤・いづ哘曝嗤？
		public int		pb_nOverResults;	// 哭溯潤の俺方
		public bool				pb_bWait1230Ver;
		public bool				pb_bWaitDTMF28;
		/// <summary>
		/// Cleared at the start of GetRD0Data before any query is sent.
		/// </summary>
		public bool				pb_bHexWait;
		/// <summary>
		/// Cleared by WriteNeedResult before a binary send; while it is true, SerialWriteBin writes
		/// no further 255-byte blocks.
		/// </summary>
		public bool				pb_SerialBinStop;
		public bool				pb_bMaxResSpeed;	// 音購う繍郡はやつゲフラグ
		/// <summary>
		/// Baud rate of the open port; 0 after a close or after a failed open.
		/// </summary>
		public int				pb_nRate;
		/// <summary>
		/// GetRD0Data sets this to Waiting at its start and treats On, checked between groups of
		/// queries, as a request to stop with a false result.
		/// </summary>
		public StopReqStat		pb_StopReq;
		/// <summary>
		/// Zeroed by WriteNeedResult before each send.
		/// </summary>
		public byte				pb_nEmptyCnt;
		public bool				pb_bDelInBuf;		// 曝...curBufの呉窒を猟忖
		public int				pb_nInt;
		/// <summary>
		/// Cleared by SendString and SerialWriteBin before every write.
		/// </summary>
		bool			pb_bVerReceived;
		private bool bChanged;								// 爺・えや遺箭

		/// <summary>
		/// Holds the reply WriteNeedResult waits for; the wait ends once the value is replaced by a
		/// result code such as AppOrg.APPCD_RECIEVE_MATCH, and it is reset to empty after each
		/// wait.
		/// </summary>
		public string pb_sWaitString = "";
		public string pb_s1230Ver = "";
		public string pb_sDTMF28 = "";
		/// <summary>
		/// Set to -1, 0 or 1 before each query in GetRD0Data, and saved and restored by
		/// WriteNeedResult2 across retries, so every attempt of one command waits the same way.
		/// </summary>
		public Int16 pb_nWaitNum = 0;
		/// <summary>
		/// Text of the numeric reply; WriteNeedResult empties it before each send so a value left
		/// from an earlier command is not parsed by GetRD0Data.
		/// </summary>
		public string pb_sNum = "";

		/// <summary>
		/// Passed as the bytes argument when a command is text: an empty array makes
		/// WriteNeedResult call SendString instead of SerialWriteBin.
		/// </summary>
		byte[] zeroBytes = new byte[0];

		/// <summary>
		/// 磋手
		/// </summary>
		bool GetRD0Data(ref SettingObj destSo, string sBarMsg)
		{
			// Reads the device settings into a fresh SettingObj one query at a time; every step
			// runs only while bRet is still true, so the first failed, timed-out or unparsable
			// reply skips everything after it, and destSo is replaced only when the whole sequence
			// succeeded.
			bool bRet = false;
			SettingObj so = AppOrg.NewInitSetObj();
			bool bATE = false;

			try
			{
				// Without a stored version string nothing is sent and destSo keeps its value.
				if (string.IsNullOrEmpty(pb_s1230Ver))
				{
					return false;
				}

				pb_StopReq = StopReqStat.Waiting;
				// Shortens the polling delay in WriteNeedResult from 100 ms to 14 ms for the
				// hundreds of queries below; it is cleared again after the try block.
				pb_bMaxResSpeed = true;
				pb_bHexWait = false;

				int pos = 1;
				byte tmpByte = 0x00;

				// ATZ must answer OK before any query is sent; each call here allows up to three
				// attempts of 3000 ms.
				bRet = WriteNeedResult2(2, "ATZ", zeroBytes, "OK", 3000, 2);

				if (bRet)
				{
					pb_nWaitNum = 0;
					bRet = WriteNeedResult2(0, "ATS14?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
				}
				if (bRet)
				{
					// Convert.ToByte throws on a reply that is not a decimal number from 0 to 255;
					// the catch then ends the read with bRet false, so the fields read so far are
					// dropped.
					tmpByte = Convert.ToByte(pb_sNum, 10);
					// The ATS14 reply decides whether echo must be turned off for the read;
					// Convert.ToBoolean is true for any nonzero value from GetByteInVal.
					so.ATE = Convert.ToBoolean(AppOrg.GetByteInVal(tmpByte, 1,1));
					so.ATP_ATT = Convert.ToBoolean(AppOrg.GetByteInVal(tmpByte, 5,5));
					if (so.ATE == true)
					{
						pb_nWaitNum = -1;
						bRet = WriteNeedResult2(2, "ATE0", zeroBytes, "OK", 3000, 2);
						if (bRet)
						{
							// Records that echo was switched off here, so ATE1 switches it back on
							// after the read even when a later step fails or throws.
							bATE = true;
						}
					}
				}

				if (bRet)
				{
					pb_nWaitNum = 0;
					bRet = WriteNeedResult2(2, "ATS2?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
					if (bRet)
					{
						// Each register query below follows the same pattern: reset pb_nWaitNum,
						// send, and parse pb_sNum as a decimal byte, where a value above 255
						// throws and ends the read.
						so.ATS2 = Convert.ToByte(pb_sNum, 10);
					}
				}
				if (bRet)
				{
					pb_nWaitNum = 0;
					bRet = WriteNeedResult2(2, "ATS3?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
					if (bRet)
					{
						so.ATS3 = Convert.ToByte(pb_sNum, 10);
					}
				}
				if (bRet)
				{
					pb_nWaitNum = 0;
					bRet = WriteNeedResult2(2, "ATS4?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
					if (bRet)
					{
						so.ATS4 = Convert.ToByte(pb_sNum, 10);
					}
				}
				if (bRet)
				{
					pb_nWaitNum = 0;
					bRet = WriteNeedResult2(2, "ATS5?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
					if (bRet)
					{
						so.ATS5 = Convert.ToByte(pb_sNum, 10);
					}
				}
				// pos tracks work done on a scale that the progress call divides by 5000 with
				// integer arithmetic; pos 190 gives 190 * 100 / 5000 = 3.
				pos = 5;
				ChgProgressBarStat(true, sBarMsg, pos * 100 / 5000, true);

				if (bRet)
				{
					pb_nWaitNum = 0;
					bRet = WriteNeedResult2(2, "ATS9?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
					if (bRet)
					{
						so.ATS9 = Convert.ToByte(pb_sNum, 10);
					}
				}
				if (bRet)
				{
					pb_nWaitNum = 0;
					bRet = WriteNeedResult2(2, "ATS10?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
					if (bRet)
					{
						so.ATS10 = Convert.ToByte(pb_sNum, 10);
					}
				}
				if (bRet)
				{
					pb_nWaitNum = 0;
					bRet = WriteNeedResult2(2, "ATS12?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
					if (bRet)
					{
						so.ATS12 = Convert.ToByte(pb_sNum, 10);
					}
				}
				if (bRet)
				{
					pb_nWaitNum = 0;
					bRet = WriteNeedResult2(2, "ATS25?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
					if (bRet)
					{
						so.ATS25 = Convert.ToByte(pb_sNum, 10);
					}
				}
				if (bRet)
				{
					pb_nWaitNum = 0;
					bRet = WriteNeedResult2(2, "ATS30?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
					if (bRet)
					{
						so.ATS30 = Convert.ToByte(pb_sNum, 10);
					}
				}
				pos = 10;
				ChgProgressBarStat(true, sBarMsg, pos * 100 / 5000, true);


				if (bRet)
				{
					pb_nWaitNum = 0;
					bRet = WriteNeedResult2(2, "ATS38?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
					if (bRet)
					{
						so.ATS38 = Convert.ToByte(pb_sNum, 10);
					}
				}
				if (bRet)
				{
					pb_nWaitNum = 0;
					bRet = WriteNeedResult2(2, "ATS39?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
					if (bRet)
					{
						so.ATS39 = Convert.ToByte(pb_sNum, 10);
					}
				}
				if (bRet)
				{
					pb_nWaitNum = 0;
					bRet = WriteNeedResult2(2, "ATS40?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
					if (bRet)
					{
						so.ATS40 = Convert.ToByte(pb_sNum, 10);

						// AT_K is derived rather than queried: 3 when GetByteInVal(ATS40, 4, 4) is
						// 1, otherwise 0.
						if (AppOrg.GetByteInVal(so.ATS40, 4,4) == 0x01)
						{
							 so.AT_K = 3;
						}
						else
						{
							 so.AT_K = 0;
						}
					}
				}
				if (bRet)
				{
					pb_nWaitNum = 0;
					bRet = WriteNeedResult2(2, "ATS41?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
					if (bRet)
					{
						so.ATS41 = Convert.ToByte(pb_sNum, 10);
					}
				}
				pos = 15;
				ChgProgressBarStat(true, sBarMsg, pos * 100 / 5000, true);

				// A stop request is only checked at these checkpoints and inside the later loops,
				// so a group of queries already under way finishes first.
				if (pb_StopReq == StopReqStat.On)
				{
					bRet = false;
				}
				if (bRet)
				{
					pb_nWaitNum = 0;
					bRet = WriteNeedResult2(2, "ATS21?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
					if (bRet)
					{
						tmpByte = Convert.ToByte(pb_sNum, 10);
						// Three flags come out of one ATS21 reply, each nonzero GetByteInVal
						// result becoming true.
						so.AT_D = Convert.ToBoolean(AppOrg.GetByteInVal(tmpByte, 3,3));
						so.AT_C = Convert.ToBoolean(AppOrg.GetByteInVal(tmpByte, 5,5));
						so.AT_S = Convert.ToBoolean(AppOrg.GetByteInVal(tmpByte, 6,6));
					}
				}
				if (bRet)
				{
					pb_nWaitNum = 0;
					bRet = WriteNeedResult2(2, "AT!P0?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
					if (bRet)
					{
						// P0, P1 and TL are parsed as UInt16, so they accept 0 to 65535, unlike
						// the byte-sized values.
						so.AT_P0 = Convert.ToUInt16(pb_sNum, 10);
					}
				}
				if (bRet)
				{
					pb_nWaitNum = 0;
					bRet = WriteNeedResult2(2, "AT!P1?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
					if (bRet)
					{
						so.AT_P1 = Convert.ToUInt16(pb_sNum, 10);
					}
				}
				pos = 20;
				ChgProgressBarStat(true, sBarMsg, pos * 100 / 5000, true);
				if (bRet)
				{
					pb_nWaitNum = 0;
					bRet = WriteNeedResult2(2, "AT!T0?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
					if (bRet)
					{
						so.AT_T0 = Convert.ToByte(pb_sNum, 10);
					}
				}
				if (bRet)
				{
					pb_nWaitNum = 0;
					bRet = WriteNeedResult2(2, "AT!T1?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
					if (bRet)
					{
						so.AT_T1 = Convert.ToByte(pb_sNum, 10);
					}
				}
				if (bRet)
				{
					pb_nWaitNum = 1;
					// AT#CLS? is the only query in this part sent with pb_nWaitNum set to 1.
					bRet = WriteNeedResult2(2, "AT#CLS?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
					if (bRet)
					{
						so.AT_CLS = Convert.ToByte(pb_sNum, 10);
					}
				}
				if (bRet)
				{
					pb_nWaitNum = 0;
					bRet = WriteNeedResult2(2, "AT#SPK0?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
					if (bRet)
					{
						so.AT_SPK0 = Convert.ToByte(pb_sNum, 10);
					}
				}
				if (bRet)
				{
					pb_nWaitNum = 0;
					bRet = WriteNeedResult2(2, "AT#SPK1?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
					if (bRet)
					{
						so.AT_SPK1 = Convert.ToByte(pb_sNum, 10);
					}
				}
				pos = 25;
				ChgProgressBarStat(true, sBarMsg, pos * 100 / 5000, true);
				if (bRet)
				{
					pb_nWaitNum = 0;
					bRet = WriteNeedResult2(2, "AT#TC0?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
					if (bRet)
					{
						so.AT_TC0 = Convert.ToByte(pb_sNum, 10);
					}
				}
				if (bRet)
				{
					pb_nWaitNum = 0;
					bRet = WriteNeedResult2(2, "AT#TC1?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
					if (bRet)
					{
						so.AT_TC1 = Convert.ToByte(pb_sNum, 10);
					}
				}
				if (bRet)
				{
					pb_nWaitNum = 0;
					bRet = WriteNeedResult2(2, "AT#TG0?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
					if (bRet)
					{
						so.AT_TG0 = Convert.ToByte(pb_sNum, 10);
					}
				}
				if (bRet)
				{
					pb_nWaitNum = 0;
					bRet = WriteNeedResult2(2, "AT#TG1?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
					if (bRet)
					{
						so.AT_TG1 = Convert.ToByte(pb_sNum, 10);
					}
				}
				if (bRet)
				{
					pb_nWaitNum = 0;
					bRet = WriteNeedResult2(2, "AT#TL?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
					if (bRet)
					{
						so.AT_TL = Convert.ToUInt16(pb_sNum, 10);
					}
				}
				pos = 30;
				ChgProgressBarStat(true, sBarMsg, pos * 100 / 5000, true);
				if (pb_StopReq == StopReqStat.On)
				{
					bRet = false;
				}

				string sPrefix = "";
				string sPrefix2 = "";

				string sCmd;
				int i;
				if (bRet)
				{
					// The 80 string entries are read with pb_bWaitDTMF28 set, and their values
					// come from pb_sDTMF28 rather than pb_sNum; the flag is cleared after each
					// call, so a failure leaves it off.
					pb_nWaitNum = -1;
					sPrefix = "AT&Z";
					for (i=0; i<80; i++)
					{
						pb_bWaitDTMF28 = true;
						sCmd = sPrefix + i.ToString() + "?";
						bRet = WriteNeedResult2(2, sCmd, zeroBytes, AppOrg.DTMF28_1230_OK_DAMMY, 3000, 2);
						pb_bWaitDTMF28 = false;
						if (bRet == false)
						{
							break;
						}
						so.DTMF_ARY[i] = pb_sDTMF28;
					}
				}

				pos = 110;
				ChgProgressBarStat(true, sBarMsg, pos * 100 / 5000, true);
				if (pb_StopReq == StopReqStat.On)
				{
					bRet = false;
				}
				int j;
				if (bRet)
				{
					pb_bWaitDTMF28 = false;
					// Five prefixes times 16 indices give 80 UInt16 values: for example, j 2 and i
					// 7 send AT!I7? and store the reply in I_ARY[7]. pos grows by 16 per prefix,
					// from 110 to 190.
					for (j=0; j<5; j++)
					{
						switch (j)
						{
							case 0:
								sPrefix = "AT!E";
								break;
							case 1:
								sPrefix = "AT!F";
								break;
							case 2:
								sPrefix = "AT!I";
								break;
							case 3:
								sPrefix = "AT!L";
								break;
							case 4:
								sPrefix = "AT!O";
								break;
						}

						for (i=0; i<16; i++)
						{
							pb_nWaitNum = 0;
							sCmd = sPrefix + i.ToString() + "?";
							bRet = WriteNeedResult2(2, sCmd, zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
							if (bRet == false)
							{
								break;
							}
							switch (j)
							{
								case 0:
									so.E_ARY[i] = Convert.ToUInt16(pb_sNum, 10);
									break;
								case 1:
									so.F_ARY[i] = Convert.ToUInt16(pb_sNum, 10);
									break;
								case 2:
									so.I_ARY[i] = Convert.ToUInt16(pb_sNum, 10);
									break;
								case 3:
									so.L_ARY[i] = Convert.ToUInt16(pb_sNum, 10);
									break;
								case 4:
									so.O_ARY[i] = Convert.ToUInt16(pb_sNum, 10);
									break;
							}
						}
						pos = pos + 16;
						ChgProgressBarStat(true, sBarMsg, pos * 100 / 5000, true);
						if (pb_StopReq == StopReqStat.On)
						{
							bRet = false;
						}
						if (bRet == false)
						{
							break;
						}
					}
				}

				// Setting pos to 190 again keeps the bar consistent when the loop above ended
				// early.
				pos = 190;
				ChgProgressBarStat(true, sBarMsg, pos * 100 / 5000, true);
				if (pb_StopReq == StopReqStat.On)
				{
					bRet = false;
				}

				if (bRet)
				{
					pb_nWaitNum = -1;
					sPrefix = "AT!W=";
					// For each of the 16 slots, AT!W=i must answer OK before its per-slot queries,
					// and every following reply is stored in DS_ARY[i].
					for (i=0; i<16; i++)
					{
						sCmd = sPrefix + i.ToString();
						bRet = WriteNeedResult2(2, sCmd, zeroBytes, "OK", 3000, 2);
						if (bRet)
						{
							pb_nWaitNum = 1;
							bRet = WriteNeedResult2(2, "AT!VC?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
							if (bRet)
							{
								// A byte reply turned into bool: 0 is false, any other value up to
								// 255 is true.
								so.DS_ARY[i].AT_VC = Convert.ToBoolean(Convert.ToByte(pb_sNum, 10));
							}
							if (bRet)
							{
								pb_nWaitNum = 1;
								bRet = WriteNeedResult2(2, "AT!VD?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
								if (bRet)
								{
									so.DS_ARY[i].AT_VD = Convert.ToBoolean(Convert.ToByte(pb_sNum, 10));
								}
							}
							if (bRet)
							{
								pb_nWaitNum = 0;
								bRet = WriteNeedResult2(2, "AT!VF?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
								if (bRet)
								{
									so.DS_ARY[i].AT_VF = Convert.ToByte(pb_sNum, 10);
								}
							}
							if (bRet)
							{
								pb_nWaitNum = 1;
								bRet = WriteNeedResult2(2, "AT!VM?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
								if (bRet)
								{
									so.DS_ARY[i].AT_VM = Convert.ToBoolean(Convert.ToByte(pb_sNum, 10));
								}
							}
							if (bRet)
							{
								pb_nWaitNum = 1;
								bRet = WriteNeedResult2(2, "AT!VP?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
								if (bRet)
								{
									so.DS_ARY[i].AT_VP = Convert.ToBoolean(Convert.ToByte(pb_sNum, 10));
								}
							}
							if (bRet)
							{
								pb_nWaitNum = 1;
								bRet = WriteNeedResult2(2, "AT!VQ?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
								if (bRet)
								{
									so.DS_ARY[i].AT_VQ = Convert.ToBoolean(Convert.ToByte(pb_sNum, 10));
								}
							}
							if (bRet)
							{
								pb_nWaitNum = 1;
								bRet = WriteNeedResult2(2, "AT!VR?", zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
								if (bRet)
								{
									so.DS_ARY[i].AT_VR = Convert.ToBoolean(Convert.ToByte(pb_sNum, 10));
								}
							}
							// Each slot adds 7 for its seven V queries plus 9 × 32 for the arrays,
							// 295 in all; 16 slots bring pos from 190 to 4910, passed on as 98.
							pos = pos + 7;
							ChgProgressBarStat(true, sBarMsg, pos * 100 / 5000, true);
							if (bRet)
							{
								int k;
								for (k=0; k<9; k++)
								{
									switch (k)
									{
										case 0:
											sPrefix2 = "AT!SA";
											break;
										case 1:
											sPrefix2 = "AT!SB";
											break;
										case 2:
											sPrefix2 = "AT!SE";
											break;
										case 3:
											sPrefix2 = "AT!SF";
											break;
										case 4:
											sPrefix2 = "AT!SS";
											break;
										case 5:
											sPrefix2 = "AT!ST";
											break;
										case 6:
											sPrefix2 = "AT!X";
											break;
										case 7:
											sPrefix2 = "AT!Y";
											break;
										case 8:
											sPrefix2 = "AT!Z";
											break;
									}
				
									// j is reused here as the entry index 0 to 31 of the current
									// prefix: for example, k 6 and j 31 send AT!X31? and store the
									// reply in X_ARY[31] of slot i.
									for (j=0; j<32; j++)
									{
										pb_nWaitNum = 0;
										sCmd = sPrefix2 + j.ToString() + "?";
										bRet = WriteNeedResult2(2, sCmd, zeroBytes, AppOrg.NUM_1230_OK_DAMMY, 3000, 2);
										if (bRet == false)
										{
											break;
										}
										switch (k)
										{
											case 0:
												so.DS_ARY[i].SA_ARY[j] = Convert.ToByte(pb_sNum, 10);
												break;
											case 1:
												so.DS_ARY[i].SB_ARY[j] = Convert.ToByte(pb_sNum, 10);
												break;
											case 2:
												so.DS_ARY[i].SE_ARY[j] = Convert.ToByte(pb_sNum, 10);
												break;
											case 3:
												so.DS_ARY[i].SF_ARY[j] = Convert.ToByte(pb_sNum, 10);
												break;
											case 4:
												so.DS_ARY[i].SS_ARY[j] = Convert.ToBoolean(Convert.ToByte(pb_sNum, 10));
												break;
											case 5:
												so.DS_ARY[i].ST_ARY[j] = Convert.ToBoolean(Convert.ToByte(pb_sNum, 10));
												break;
											case 6:
												so.DS_ARY[i].X_ARY[j] = Convert.ToByte(pb_sNum, 10);
												break;
											case 7:
												so.DS_ARY[i].Y_ARY[j] = Convert.ToByte(pb_sNum, 10);
												break;
											case 8:
												so.DS_ARY[i].Z_ARY[j] = Convert.ToByte(pb_sNum, 10);
												break;
										}
									}
									pos = pos + 32;
									ChgProgressBarStat(true, sBarMsg, pos * 100 / 5000, true);
									if (pb_StopReq == StopReqStat.On)
									{
										bRet = false;
									}
									if (bRet == false)
									{
										break;
									}
								}
							}
						}
						// A failure inside the nested loops stops the slot loop too, so no further
						// AT!W= selection is sent.
						if (bRet == false)
						{
							break;
						}
					}
				}
			}
			catch
			{
				// Any exception, such as a parse failure, counts as a failed read, and destSo is
				// left unchanged below.
				bRet = false;
			}

			// Runs after the try block so echo is restored even after an exception; its result is
			// ignored, and it allows up to five attempts.
			if (bATE == true)
			{
				pb_nWaitNum = -1;
				pb_bWaitDTMF28 = false;
				WriteNeedResult2(4, "ATE1", zeroBytes, "OK", 3000, 2);
			}

			// Resets the shared wait state so later commands run with the normal 100 ms poll delay
			// and no pending number or string wait.
			pb_bMaxResSpeed = false;
			pb_nWaitNum = -1;
			pb_bWaitDTMF28 = false;

			if (bRet)
			{
				destSo = so;
			}
			return bRet;
		}

		///<summary> 
		/// 1230hが接続されているか、バージョンはなんかチェックする
		///</summary>
		bool Chk1230AndGetVer()
		{
			// Sends ATI3 while pb_bWait1230Ver is set and waits up to 6000 ms per attempt for the
			// expected version text; the flag is cleared right after. pb_s1230Ver is emptied
			// before the send and again on failure, so a false result never leaves an old version
			// behind.
			bool bRet = false;
			pb_s1230Ver = "";

			pb_bWait1230Ver = true;
			bRet = WriteNeedResult2(2, "ATI3", zeroBytes, "ELRAVO Tone Processor Version", 6000, 2);
			pb_bWait1230Ver = false;

			if (bRet == false)
			{
				pb_s1230Ver = "";
			}
			return bRet;
		}

		/// <summary>
		/// Sends one command and blocks, while still pumping UI messages, until pb_sWaitString
		/// stops equalling sWait or the poll budget runs out; only the AppOrg.APPCD_RECIEVE_MATCH
		/// code gives true.
		/// </summary>
		bool WriteNeedResult(
			Int16 nRetry
			, string str
			, byte[] bytes
			, string sWait							// -1・袴巷の輝汽液が伏まれるまで便っていることを鮮す 
			, int nWaitTime							// sWaitが :WAIT_TIMEOUT のときのみ嶄丹
			, int nRcvOvers							// -1・戚嬬俺方蒙扮肯っていることを鮮す
			) 
		{
			bool bRet = false;
			try
			{
				int i=0;
				pb_bDelInBuf = true;
				// Both reply holders are emptied so nothing from the previous command is taken for
				// this command's answer.
				pb_sNum = "";
				pb_sDTMF28 = "";
				int nDelay = 100;
				if (pb_bMaxResSpeed == true)
				{
					nDelay = 14;
				}
				// The poll budget covers nWaitTime plus 5000 ms: for 3000 ms it is 8000 / 14 = 571
				// polls at the fast delay, or 80 polls at 100 ms.
				int nPollMax = (nWaitTime + 5000) / nDelay;

				// timer1 is stopped and restarted with nWaitTime as its interval, so its count
				// starts with this command; it is stopped again once the wait ends.
				timer1.Enabled = false;
				Application.DoEvents();

				timer1.Interval = nWaitTime;
				Application.DoEvents();
				timer1.Enabled = true;
				Application.DoEvents();

				// The wait state is set before the command goes out, so a reply that arrives
				// quickly finds it already in place.
				pb_sWaitString = sWait;
				pb_nOverResults = nRcvOvers;
				pb_nEmptyCnt = 0;
				pb_bDelInBuf = false;

				// A non-empty byte array is sent as binary and str is ignored; otherwise str is
				// sent as text.
				if (bytes.Length > 0)
				{
					pb_SerialBinStop = false;
					SerialWriteBin(bytes);
				}
				else
				{
					SendString(str);
				}

				i = 0;
				// The loop never changes pb_sWaitString itself; only other code, for example code
				// that runs during DoEvents, can end it early by replacing the value.
				while (pb_sWaitString == sWait && (i < nPollMax))
				{
					System.Threading.Thread.Sleep(nDelay);
					Application.DoEvents();
					i++;
				}

				timer1.Enabled = false;

				// A timeout, overflow or error code, or a value still equal to sWait, all leave
				// bRet false.
				switch (pb_sWaitString)
				{
					case AppOrg.APPCD_RECIEVE_MATCH:
						bRet = true;
						break;
					case AppOrg.APPCD_WAIT_TIMEOUT:
						break;
					case AppOrg.APPCD_RECIEVE_OVER:
						break;
					case AppOrg.APPCD_RECIEVE_ERR:
						break;
				}
			}  
			catch (System.Exception ex)  
			{
				// Exceptions are shown to the user, and the call returns false rather than
				// throwing.
				MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
			} 

			// Reset on every path so the next command starts with no pending wait.
			pb_sWaitString = "";
			pb_nOverResults = OverResults.NOT_OVER;
			Application.DoEvents();
			return bRet;
		}
		/// <summary>
		/// Repeats WriteNeedResult until it succeeds, making at most nRetry + 1 attempts: nRetry 2
		/// gives three tries, with a 60 ms pause between them.
		/// </summary>
		bool WriteNeedResult2(
			Int16 nRetry
			, string str
			, byte[] bytes
			, string sWait					// -1・袴巷の輝汽液が伏まれるまで便っていることを鮮す 
			, int nWaitTime					// sWaitが :WAIT_TIMEOUT のときのみ嶄丹
			, int nRcvOvers					// -1・戚嬬俺方蒙扮肯っていることを鮮す
			) 
		{
			bool bRet = false;
			try
			{
				// The wait flags are captured at entry and put back before each retry, so every
				// attempt waits in the same mode as the first.
				bool bkWait1230Ver = pb_bWait1230Ver;
				Int16 bkWaitNum = pb_nWaitNum;
				bool bkWaitDTMF28 = pb_bWaitDTMF28;
				Int16 nCnt = 0;
				while(true)
				{
					bRet = WriteNeedResult(0, str, bytes, sWait, nWaitTime, nRcvOvers);
					if (bRet || (nCnt >= nRetry))
					{
						break;
					}

					System.Threading.Thread.Sleep(60);
					Application.DoEvents();
					pb_bWait1230Ver = bkWait1230Ver;
					pb_nWaitNum = bkWaitNum;
					pb_bWaitDTMF28 = bkWaitDTMF28;
					nCnt++;
				}
			}  
			catch (System.Exception ex)  
			{
				MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
			} 
			return bRet;
		}
		/// <summary>
		/// Sends the command box text unless pb_bExec is set, in which case it only beeps and keeps
		/// the text; after sending, the box is cleared and refocused.
		/// </summary>
		void SendFormString()
		{
			if (pb_bExec == true)
			{
				System.Console.Beep();
				return;
			}
			SendString(txtBoxCmd.Text);
			txtBoxCmd.Text = "";
			txtBoxCmd.Focus();
		}
		/// <summary>
		/// Lowercases the command and appends a newline, so ATZ is written as atz plus newline; an
		/// empty string sends nothing, but pb_bVerReceived is still cleared.
		/// </summary>
		void SendString(string sSend)
		{
			pb_bVerReceived = false;
			if (String.IsNullOrEmpty(sSend) != true)
			{
				sSend = sSend.ToLower();
				sSend = sSend + "\n";
				SerialWrite(sSend);
			}
		}

		/// <summary>
		/// Appends to the log box and moves the caret to the end so it scrolls to the newest text,
		/// then hands focus back to the command box.
		/// </summary>
		void AddRecievedData(string data)
		{
			richTextBox1.Text += data;
			richTextBox1.Focus();
			richTextBox1.SelectionStart = richTextBox1.Text.Length;
			richTextBox1.ScrollToCaret();
			txtBoxCmd.Focus();
		}
		/// <summary>
		/// Returns -1 for an empty port name or a failure while opening, 0 when the port is already
		/// open, and 1 after opening; pb_nRate holds the rate only on success.
		/// </summary>
		short ComPortOpen(string sPort, int nRate)
		{
			short nRet = -1;
			try
			{
				if (String.IsNullOrEmpty(sPort) == true)
				{
					return -1;
				}

				if (serialPort1.IsOpen == true)
				{
					nRet = 0;
					MessageBox.Show(sPort + " はすでに開かれています。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					// A rate of zero or less asks the user through FormComSet; pb_nInt is set to
					// -1 first, and GetCmb41ToBps turns whatever the dialog leaves there into a
					// rate.
					if (nRate <= 0)
					{
						pb_nInt = -1;
						FormComSet frmChild = new FormComSet();
						frmChild.ShowDialog(this);
						frmChild.Dispose();
						nRate = GetCmb41ToBps(pb_nInt);
					}
					// Fixed line settings: 8 data bits, no parity, one stop bit, RTS flow control,
					// a 2.5 s read timeout and a 1 s write timeout.
					serialPort1.PortName = sPort;
					serialPort1.BaudRate = nRate; // BAUDRATE
					serialPort1.Parity = System.IO.Ports.Parity.None;
					serialPort1.DataBits = 8;
					serialPort1.StopBits = System.IO.Ports.StopBits.One;
					serialPort1.Handshake = System.IO.Ports.Handshake.RequestToSend;
					serialPort1.NewLine = "\r\n";
					serialPort1.ReadTimeout = 2500;
					serialPort1.WriteTimeout = 1000;
					serialPort1.Open();
					nRet = 1;
					pb_nRate = nRate;
				}
			} 
			catch (System.Exception ex)  
			{
				MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				pb_nRate = 0;
			}
			return nRet;
		}
		/// <summary>
		/// pb_nRate is zeroed whether or not the port was open; a close error is swallowed, and a
		/// message is logged only when bMsgOut is true and a port was actually closed.
		/// </summary>
		void ComPortClose(bool bDoInitRate, bool bMsgOut)
		{
			try
			{
				pb_nRate = 0;
				if (serialPort1.IsOpen == true)
				{
					serialPort1.Close();
					if (bMsgOut == true)
					{
						AddRecievedData(">> COMポートを閉じました" + "\n");
					}
				}
			}
			catch
			{}
		}
		/// <summary>
		/// Returns the system's port names, or an empty array if the enumeration throws, so callers
		/// can loop over the result without a null check.
		/// </summary>
		string[] GetComPortAry()
		{
			string[] resultAry = new string[0];
			try
			{
				resultAry = System.IO.Ports.SerialPort.GetPortNames();
			}
			catch
			{
			}
			return resultAry;
		}
		/// <summary> 
		/// ComPortに文字列送信
		/// </summary>
		/// <param name="sWriteText">送信する文字列</param>
		void SerialWrite(string sWriteText)
		{
			// The placeholder step makes every line-break form become exactly one LF: a CR LF
			// pair, a lone CR and a lone LF each turn into a single LF.
			try
			{
				sWriteText = sWriteText.Replace("\r\n", "@@cr@@");
				sWriteText = sWriteText.Replace("\n", "@@cr@@");
				sWriteText = sWriteText.Replace("\r", "@@cr@@");
				sWriteText = sWriteText.Replace("@@cr@@", "\n");
							
				serialPort1.Write(sWriteText);
			}  
			catch (System.Exception ex)  
			{
				MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
			} 
		}
		/// <summary>
		/// ComPortにバイナリ送信 255超過の場合は255ずつ送る
		/// </summary>
		void SerialWriteBin(byte[] bytesWrite)
		{
			// Writes in blocks of at most 255 bytes and pumps messages between blocks: 600 bytes
			// go out as 255, 255 and 90.
			try
			{
				pb_bVerReceived = false;

				int nBytesLen = bytesWrite.Length;
				int nWriteLen = 0;
				int nBlockLen = 255;
				if (nBytesLen > 0)
				{
					for (int i=0; i<nBytesLen; i+=nBlockLen)
					{
						// Setting pb_SerialBinStop stops before the next block, and the remaining
						// blocks are skipped.
						if (pb_SerialBinStop)
						{
							break;
						}

						if (nBytesLen - i > nBlockLen)
						{
							nWriteLen = nBlockLen;
						}
						else
						{
							nWriteLen = nBytesLen - i;
						}
						serialPort1.Write(bytesWrite, i, nWriteLen);
						Application.DoEvents();
					}
					// The two-byte trailer follows any non-empty send, including one cut short by
					// pb_SerialBinStop; an empty array sends nothing at all.
					byte[] endBytes = new byte[2] { 0x10, 0x03 };
					serialPort1.Write(endBytes, 0, 2);
				}
			}  
			catch (System.Exception ex)  
			{
				MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
			} 
		}
		private void Form1_Load(object sender, System.EventArgs e)
		{
			// Keeps the current position but sets the size to 960 by 788, with 640 by 280 as the
			// smallest size allowed.
			this.SetBounds(Bounds.X, Bounds.Y, 960, 788);
			this.MinimumSize = new Size(640, 280);
		

			#region •byちら磋

			// Both panels and all 16 tab controls fill their parents.
			panelDip.Dock = DockStyle.Fill;
			panelNoDip.Dock = DockStyle.Fill;

			#region TabCtrl

			tabCtrlDip0.Dock = DockStyle.Fill;
			tabCtrlDip1.Dock = DockStyle.Fill;
			tabCtrlDip2.Dock = DockStyle.Fill;
			tabCtrlDip3.Dock = DockStyle.Fill;
			tabCtrlDip4.Dock = DockStyle.Fill;
			tabCtrlDip5.Dock = DockStyle.Fill;
			tabCtrlDip6.Dock = DockStyle.Fill;
			tabCtrlDip7.Dock = DockStyle.Fill;
			tabCtrlDip8.Dock = DockStyle.Fill;
			tabCtrlDip9.Dock = DockStyle.Fill;
			tabCtrlDip10.Dock = DockStyle.Fill;
			tabCtrlDip11.Dock = DockStyle.Fill;
			tabCtrlDip12.Dock = DockStyle.Fill;
			tabCtrlDip13.Dock = DockStyle.Fill;
			tabCtrlDip14.Dock = DockStyle.Fill;
			tabCtrlDip15.Dock = DockStyle.Fill;
			#endregion TabCtrl

			#endregion

			CreateAppCtrls();

			panelWaitBox.BringToFront();

			LoadImg();

			#region Com Port

			// The port name saved in the user registry is selected only if that port is still
			// present; otherwise the combo box starts with no selection.
			string sComPortName = AppPub.GetStringReg(AppOrg.m_rrtRegRoot_Usr, AppOrg.m_sRegKey_Usr_Set, AppOrg.ST_REGVAL_COMPORT);
			string[] ary = null;
			cmbBoxPort.Items.Clear();
			ary = GetComPortAry();
			foreach (string item in ary)
			{
				cmbBoxPort.Items.Add(item);
				if (sComPortName == item)
				{
					cmbBoxPort.SelectedIndex = cmbBoxPort.Items.Count - 1;
				}
			}
			cmbBoxPort.ComboBox.Refresh();

			#endregion


			#region ここからフォーム中身の初期化＆バックアップからファイル読み込み

			// All port, device and setting controls start disabled before any data is loaded.
			ChgPortCtrlsEnabled(false);
			ChgDeviceCtrlsEnabled(false);
			ChgSettingCtrlsEnabled(false);

			// A file named by ChkAppFileOpn is tried first; if there is none or it fails to load,
			// the default settings file under the user's application data folder is loaded
			// instead, and initForm runs in every case.
			string sFileName = ChkAppFileOpn();

			bool bFrmSet = false;
			if (String.IsNullOrEmpty(sFileName) == false)
			{
				if (DeSerilizeFromFile(sFileName, false) == false)
				{
					MessageBox.Show("ファイルを開けませんでした。 " 
						+ "\n\n\n" 
						+ "【考えられる理由】 "
						+ "\n\n" 
						+ "・保存ファイルが破損している。 " 
						+ "\n" 
						+ "・このアプリケーション用の保存ファイルではない。 " 
						+ "\n" 
						+ "・本アプリケーションの新しいバージョンで作成された保存ファイルを、古いバージョンで開こうとした。 " 
						, Application.ProductName 
						, MessageBoxButtons.OK 
						, MessageBoxIcon.Error 
						);
				}
				else
				{
					bFrmSet = true;
				}
			}
			if (bFrmSet == false)
			{
				// カランなら
				// ファイルに保存されている初期値を読み込む
				sFileName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) 
					+ "\\VX80App\\data\\DefSet.vxa";
				if (DeSerilizeFromFile(sFileName, true) == false)
				{
					MessageBox.Show("初期データをフォームにLOADできませんでした。 " 
						+ "\n" 
						+ "アプリケーション用データが無いか、破損している可能性があります。 " 
						, Application.ProductName 
						, MessageBoxButtons.OK 
						, MessageBoxIcon.Error 
						);
				}

			}

			initForm();

			#endregion ここまでフォーム中身の初期化＆バックアップからファイル読み込み
		}

		private void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Shutdown and Task Manager closes only close the port, with no prompts and no way to
			// cancel.
			if (e.CloseReason == CloseReason.TaskManagerClosing
				|| e.CloseReason == CloseReason.WindowsShutDown)
			{
				ComPortClose(true, false);
				return;
			}
			// While pb_bExec is set, any answer except Yes, including No, cancels the close.
			if (pb_bExec == true)
			{
				if (MessageBox.Show("現在実行中の処理があります。 " 
					+ "\n" 
					+ "強制的にアプリケーションを終了しますか？ " 
					, Application.ProductName 
					, MessageBoxButtons.YesNoCancel
					, MessageBoxIcon.Warning
					) != DialogResult.Yes)
				{
					e.Cancel = true;
					return;
				}
			}

			// The port is closed before the save prompt, so saving happens with the port already
			// shut; SaveFile gets an empty name.
			ComPortClose(true, false);

			if (bChanged == true)
			{
				if (MessageBox.Show("現在の内容は保存されていません。 " 
					+ "\n" 
					+ "保存しますか？ " 
					, Application.ProductName 
					, MessageBoxButtons.YesNo
					, MessageBoxIcon.Warning
					) == DialogResult.Yes)
				{
					SaveFile("");
				}
			}
		}
	}
}
