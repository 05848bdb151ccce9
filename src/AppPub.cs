/*
 * Provides helpers shared across the application: registry access split into a hive enum plus a
 * subkey path, AES string encryption with a random IV stored in front of the output, lookup of
 * open forms by name, raw and WAV header file reading, and registration of the program's file
 * extension with the shell. Registry paths flow from GetDefAppReg through GetRegRootType and
 * GetRegWithoutRoot into GetStringReg and SetStringReg; this is how AppOrg's static fields and
 * ChkSetAppVer reach the per-user Settings key. Most methods swallow exceptions and report failure
 * through a default return value or a ref result code instead of throwing.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Text;
using System.IO;
using System.Security.Cryptography;

using Microsoft.Win32;

namespace VX80App
{
    /// <summary>
    /// 2013/3/26 共通の関数、定数、変数などを定義
    /// </summary>
    public class AppPub
    {
        public const string ST_CRYP_KEYPWD_64 = "YOUR_ENCRYPTION_KEY_PASSWORD_HERE";
        /// <summary>
        /// Chooses between the per-user and the all-users application data key in GetDefAppReg.
        /// </summary>
        public enum AppRegType : byte
        {
            ART_USER = 0,
            ART_COMMON
        }
        /// <summary>
        /// The values are used as single choices in switches, never combined. RRT_HKLM is the
        /// fallback both for unrecognized hive names and for unknown values when opening keys.
        /// </summary>
        public enum RegRootType : byte
        {
            RRT_HKLM = 0,
            RRT_HKCU = 1,
            RRT_HKCR = 2,
            RRT_HKU = 4,
            RRT_HKCC = 8
        }

        /// <summary>
        /// Returns the full key name, hive included, of the application data key. Any exception
        /// before the name is read leaves the empty string, which the two splitters below turn into
        /// RRT_HKLM and an empty path.
        /// </summary>
        public static string GetDefAppReg(AppPub.AppRegType art, string VersionXchgString)
        {
            string sReadString = "";

            try
            {
                int nPos = 0;

                switch (art)
                {
                    case AppPub.AppRegType.ART_USER:
                        sReadString = Application.UserAppDataRegistry.Name;
                        break;
                    case AppPub.AppRegType.ART_COMMON:
                        sReadString = Application.CommonAppDataRegistry.Name;
                        break;
                    default:
                        sReadString = Application.UserAppDataRegistry.Name;
                        break;
                }

                // With a non-empty VersionXchgString, the text after the last backslash is
                // replaced. For example, "HKEY_CURRENT_USER\Software\A\B\1.0" with "X" becomes
                // "HKEY_CURRENT_USER\Software\A\B\X". A name without a backslash is left
                // unchanged.
                if (string.IsNullOrEmpty(VersionXchgString) == false)
                {
                    nPos = sReadString.LastIndexOf(@"\");
                    if (nPos > 0)
                    {
                        sReadString = sReadString.Substring(0, nPos + 1) + VersionXchgString;
                    }
                }
            }
            catch
            {
            }
            return sReadString;
        }
        /// <summary>
        /// Maps the hive name before the first backslash to RegRootType; for example
        /// "HKEY_USERS\S\X" gives RRT_HKU. Empty input, a name with no backslash or one that starts
        /// with a backslash, and an unrecognized hive name all give RRT_HKLM.
        /// </summary>
        public static RegRootType GetRegRootType(string FullRegKey)
        {
            RegRootType r_RootType = RegRootType.RRT_HKLM;
            if (string.IsNullOrEmpty(FullRegKey)) return r_RootType;

            int nPos;
            nPos = FullRegKey.IndexOf(@"\"); //所属するキーの部分の切り取り Index>0の想定

            if (nPos > 0)
            {
                string sRootPath;
                sRootPath = FullRegKey.Substring(0, nPos);

                switch(sRootPath)
                {
                    case "HKEY_LOCAL_MACHINE":
                         r_RootType = RegRootType.RRT_HKLM;
                         break;
                    case "HKEY_CURRENT_USER":
                        r_RootType = RegRootType.RRT_HKCU;
                        break;
                    case "HKEY_CLASSES_ROOT":
                        r_RootType = RegRootType.RRT_HKCR;
                        break;
                    case "HKEY_USERS":
                        r_RootType = RegRootType.RRT_HKU;
                        break;
                    case "HKEY_CURRENT_CONFIG":
                        r_RootType = RegRootType.RRT_HKCC;
                        break;
                    default:
                        break;
                }
            }
            return r_RootType;
        }
        /// <summary>
        /// Companion to GetRegRootType. It returns the text after the first backslash only when the
        /// prefix is one of the five hive names, so "HKEY_CURRENT_USER\Software\A" gives
        /// "Software\A". An unknown prefix or a missing backslash gives an empty string.
        /// </summary>
        public static string GetRegWithoutRoot(string FullRegKey)
        {
            string r_KeyName = "";
            if (string.IsNullOrEmpty(FullRegKey)) return r_KeyName;

            int nPos;
            nPos = FullRegKey.IndexOf(@"\"); //所属するキーの部分の切り取り Index>0の想定

            if (nPos > 0)
            {
                string sRootPath;
                sRootPath = FullRegKey.Substring(0, nPos);

                switch (sRootPath)
                {
                    case "HKEY_LOCAL_MACHINE":
                    case "HKEY_CURRENT_USER":
                    case "HKEY_CLASSES_ROOT":
                    case "HKEY_USERS":
                    case "HKEY_CURRENT_CONFIG":
                        r_KeyName = FullRegKey.Substring(nPos + 1);
                        break;
                    default:
                        break;
                }
            }
            return r_KeyName;
        }
        /// <summary>
        /// Opens the subkey read-only under the chosen hive and returns the named value cast to
        /// string. An empty key name or value name returns "" without touching the registry, and a
        /// missing value also gives "". A missing subkey makes OpenSubKey return null; the
        /// resulting NullReferenceException is caught, so that case yields "" too.
        /// </summary>
        public static string GetStringReg(AppPub.RegRootType rKeyRootType, string rKeyName, string rGetValueName)
        {
            string sRet = "";
            if (string.IsNullOrEmpty(rKeyName)) return sRet;
            if (string.IsNullOrEmpty(rGetValueName)) return sRet;

            try
            {
                RegistryKey rk;
                switch(rKeyRootType)
                {
                    case RegRootType.RRT_HKLM:
                        rk = Registry.LocalMachine.OpenSubKey(rKeyName);
                        break;
                    case RegRootType.RRT_HKCU:
                        rk = Registry.CurrentUser.OpenSubKey(rKeyName);
                        break;
                    case RegRootType.RRT_HKCR:
                        rk = Registry.ClassesRoot.OpenSubKey(rKeyName);
                        break;
                    case RegRootType.RRT_HKU:
                        rk = Registry.Users.OpenSubKey(rKeyName);
                        break;
                    case RegRootType.RRT_HKCC:
                        rk = Registry.CurrentConfig.OpenSubKey(rKeyName);
                        break;
                    default:
                        rk = Registry.LocalMachine.OpenSubKey(rKeyName);
                        break;
                }
                sRet = (String)rk.GetValue(rGetValueName);
                if (sRet == null) sRet = "";
                rk.Close();
            }
            catch (NullReferenceException)
            {
            }
            return sRet;
        }
        /// <summary>
        /// CreateSubKey opens the key for writing, creating it and any missing parents, and
        /// location is then written as a string value. Returns true only after the write and close
        /// complete; any exception, such as no write access to the hive, returns false.
        /// </summary>
        public static bool SetStringReg(AppPub.RegRootType rKeyRootType, string rKeyName, string rSetValueName, string location)
        {
            bool bRet = false;
            if (string.IsNullOrEmpty(rKeyName)) return bRet;
            if (string.IsNullOrEmpty(rSetValueName)) return bRet;

            try
            {

                RegistryKey key;
                switch(rKeyRootType)
                {
                    case RegRootType.RRT_HKLM:
                        key = Registry.LocalMachine.CreateSubKey(rKeyName);
                        break;
                    case RegRootType.RRT_HKCU:
                        key = Registry.CurrentUser.CreateSubKey(rKeyName);
                        break;
                    case RegRootType.RRT_HKCR:
                        key = Registry.ClassesRoot.CreateSubKey(rKeyName);
                        break;
                    case RegRootType.RRT_HKU:
                        key = Registry.Users.CreateSubKey(rKeyName);
                        break;
                    case RegRootType.RRT_HKCC:
                        key = Registry.CurrentConfig.CreateSubKey(rKeyName);
                        break;
                    default:
                        key = Registry.LocalMachine.CreateSubKey(rKeyName);
                        break;
                }

                key.SetValue(rSetValueName, location);
                key.Close();
                bRet = true;
            }
            catch (Exception)
            {
            }
            return bRet;
        }

        /// <summary>
        /// Before Base64 encoding, the output is the 16-byte IV followed by the AES ciphertext of
        /// the UTF-8 text, using the CBC mode and PKCS7 padding defaults of Aes.Create. Because the
        /// IV is random per call, encrypting the same text twice gives different strings.
        /// DecryptString depends on this layout and on the same key text.
        /// </summary>
        public static string EncryptString(string str, string key)
        {
            System.Text.Encoding enc = System.Text.Encoding.UTF8;

            byte[] bs = enc.GetBytes(str);

            Aes aes = Aes.Create();
            byte[] bsKey = enc.GetBytes(key);
            // The key text's UTF-8 bytes are fitted to exactly 32 bytes, which makes this a
            // 256-bit key; ResizeBytesArray handles both short and long keys.
            aes.Key = ResizeBytesArray(bsKey, 32);

            //IVは呼び出しごとに乱数で作られ、暗号文の先頭に置く
            MemoryStream msOut = new MemoryStream();
            msOut.Write(aes.IV, 0, aes.IV.Length);
            ICryptoTransform encryptor = aes.CreateEncryptor();
            CryptoStream csOut =
                new CryptoStream(msOut, encryptor, CryptoStreamMode.Write);

            //暗号化する文字列をStreamに書き込む
            csOut.Write(bs, 0, bs.Length);

            // FlushFinalBlock has to run before msOut.ToArray so that the last, padded block is in
            // the buffer; reading the buffer first would drop it.
            csOut.FlushFinalBlock();
            //リソースを開放する
            byte[] bsEncrypted = msOut.ToArray();
            csOut.Close();
            msOut.Close();

            return Convert.ToBase64String(bsEncrypted);
        }
        /// <summary>
        /// Reverses EncryptString: it decodes the Base64 text, takes the leading bytes as the IV,
        /// and decrypts the rest with the same fitted key. Text that is not valid Base64, a wrong
        /// key or altered data raises an exception to the caller, since nothing is caught here.
        /// </summary>
        public static string DecryptString(string str, string key)
        {
            System.Text.Encoding enc = System.Text.Encoding.UTF8;
            Aes aes = Aes.Create();
            byte[] bsKey = enc.GetBytes(key);
            aes.Key = ResizeBytesArray(bsKey, 32);

            //暗号化されたデータはStringを使用しない(Stream、byte[]、Fileなどを使用)
            byte[] bsDec = Convert.FromBase64String(str);
            // aes.IV already holds a random IV from Aes.Create, so its length gives the size of
            // the prefix to take.
            byte[] bsIV = new byte[aes.IV.Length];
            Array.Copy(bsDec, bsIV, bsIV.Length);
            aes.IV = bsIV;

            // The stream covers only the bytes after the IV prefix.
            MemoryStream msDec = new MemoryStream(bsDec, bsIV.Length, bsDec.Length - bsIV.Length);
            ICryptoTransform decryptor = aes.CreateDecryptor();
            CryptoStream csDec =
                new CryptoStream(msDec, decryptor, CryptoStreamMode.Read);
            //復号化したデータを取り出す
            StreamReader srDec = new StreamReader(csDec,
                enc);
            string retString = srDec.ReadToEnd();
            //リソースを開放する
            srDec.Close();
            csDec.Close();
            msDec.Close();
            return retString;
        }

        /// <summary>
        /// Fits a key to exactly newSize bytes. Shorter input is padded with zeros on the right;
        /// longer input is folded by XOR-ing byte i into position i mod newSize. Example with
        /// newSize 4: {1,2,3,4,5} becomes {1^5,2,3,4}, which is {4,2,3,4}.
        /// </summary>
        private static byte[] ResizeBytesArray(byte[] bytes, int newSize)
        {
            byte[] newBytes = new byte[newSize];
            if (bytes.Length <= newSize)
            {
                //元の配列の方が小さいか同じなら、そのままコピー
                for (int i = 0; i < bytes.Length; i++)
                {
                    newBytes[i] = bytes[i];
                }
            }
            else
            {
                //元の配列の方が大きいなら、XORをとって1つにまとめていく
                int j = 0;
                for (int i = 0; i < bytes.Length; i++)
                {
                    newBytes[j++] ^= bytes[i];
                    if (j >= newBytes.Length)
                        j = 0;
                }
            }
            return newBytes;
        }
        /// <summary>
        /// 2013/3/26 画面（画面名）を開いてるかチェックして、0:false 1:true/Activeに変更/-1:true/Closeに変更
        /// </summary>
        public static bool ChkFormOpened(string sFormName, short nActiveOrClose)
        {
            // Stops at the first open form whose Name equals sFormName. nActiveOrClose -1 closes
            // that form, 1 activates it, and any other value only reports it. The result is true
            // whenever a match was found, even if the form was then closed. The break right after
            // acting keeps the loop from enumerating Application.OpenForms again after Close has
            // changed that collection.
            bool r_bVal = false;

            try
            {
                //開いている全ての画面でチェック
                foreach (Form singleForm in Application.OpenForms)
                {
                    if (sFormName == singleForm.Name)
                    {
                        r_bVal = true;
                        switch (nActiveOrClose)
                        {
                            case -1:
                                //閉じる処理
                                singleForm.Close();
                                break;
                            case 1:
                                //アクティブに変更
                                singleForm.Activate();
                                break;
                            default:
                                break;

                        }
                        break;
                    }
                }
            }
            catch
            { }
            return r_bVal;
        }

        public static byte[] ReadFileBin(string sFilePath, ref short nResult)
        {
            // nResult reports 1 for success, 0 when the file does not exist and -1 when reading
            // failed. On anything but success an empty, non-null array is returned, so callers
            // must check nResult rather than test for null.
            short nRet = -1;                        //ファイル読み込み不可
            byte[] r_bytesFlBr;
            try
            {
                //ファイルが存在するかチェック
                if (System.IO.File.Exists(sFilePath) == true)
                {
                    //バイナリで読み込み
                    r_bytesFlBr = System.IO.File.ReadAllBytes(sFilePath);

                    nResult = 1;
                    return r_bytesFlBr;
                }
                else
                {
                    //ファイルない
                    nRet = 0;
                }
            }
            catch
            {
            }
            //書く
            nResult = nRet;
            byte[] empAry = new byte[0];
            return empAry;
        }

        /// <summary>
        /// Reads the fixed RIFF, WAVE and fmt fields in order, then scans byte by byte for the text
        /// "data" and reads the 32-bit size after it to compute PlayTimeMs. nResult is 1 only when
        /// the data chunk was found, 0 when the file is missing and -1 otherwise. wh is returned in
        /// every case and may be only partly filled.
        /// </summary>
        public static WaveHeaderObj ReadWaveHeader(string sFilePath, ref short nResult)
        {
            short nRet = -1;                        //ファイル読み込み不可
            WaveHeaderObj wh;
            wh = new WaveHeaderObj();

            try
            {
                //ファイルが存在するかチェック
                if (System.IO.File.Exists(sFilePath) == true)
                {
                    //バイナリで読み込み
                    System.IO.FileStream fs = new System.IO.FileStream(sFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);

                    try
                    {
                        System.IO.BinaryReader br = new System.IO.BinaryReader(fs);

                        //'4桁読み込み（通常RIFF)
                        wh.riffHeader = Encoding.GetEncoding(20127).GetString(br.ReadBytes(4));
                        //次の4桁読み込み（ファイルサイズではない。この4桁+8バイト）
                        wh.fileSize = BitConverter.ToInt32(br.ReadBytes(4), 0);
                        //次の4桁読み込み（通常WAVE）
                        wh.waveHeader = Encoding.GetEncoding(20127).GetString(br.ReadBytes(4));
                        //次の4桁読み込み（通常fmt）
                        wh.fmtChank = Encoding.GetEncoding(20127).GetString(br.ReadBytes(4));
                        // The fourth tag is trimmed so that "fmt " with its trailing space
                        // matches, and all three tags are compared without regard to case. If any
                        // tag differs, the fields below keep their defaults and nResult ends as
                        // -1.
                        if (wh.riffHeader.ToUpper() == "RIFF" && wh.waveHeader.ToUpper() == "WAVE" && wh.fmtChank.ToLower().Trim() == "fmt")
                        {
                            //次の4桁読み込み（通常10）
                            wh.fmtChankSize = BitConverter.ToInt32(br.ReadBytes(4), 0);

                            //次の2桁読み込み（通常PCM 形式 1）
                            wh.formatID = BitConverter.ToInt16(br.ReadBytes(2), 0);

                            //次の2桁読み込み（チャンネル数）
                            wh.channel = BitConverter.ToInt16(br.ReadBytes(2), 0);

                            //次の4桁読み込み（1/リサンプリングレート）
                            wh.sampleRate = BitConverter.ToInt32(br.ReadBytes(4), 0);

                            //次の4桁読み込み（sampleRate * blockSize）
                            wh.bytePerSec = BitConverter.ToInt32(br.ReadBytes(4), 0);

                            //次の2桁読み込み（blockSize := (bitPerSample * channel) / 8）
                            wh.blockSize = BitConverter.ToInt16(br.ReadBytes(2), 0);

                            //次の2桁読み込み（bitPerSample）
                            wh.bitPerSample = BitConverter.ToInt16(br.ReadBytes(2), 0);

                            //"data"チャンク検索
                            bool blnChkDataFlag = false;
                            // nAsciiFlag counts how many letters of "data" have matched in a row.
                            // A "d" at any point restarts the count at 1, so "ddata" still
                            // matches, and the final "a" sets blnChkDataFlag. The scan begins
                            // right after the 16 fmt bytes read above, at byte 36, so any extra
                            // fmt bytes and other chunks are scanned over.
                            int nAsciiFlag = 0;
                            string sStr = "";
                            // The bound is the whole stream length, not the bytes left. Past the
                            // end, ReadBytes(1) returns an empty array, the decoded text is empty
                            // and the match resets, so the loop simply runs out with nResult left
                            // at -1.
                            for (int i = 0; i < br.BaseStream.Length; i++)
                            {
                                sStr = Encoding.GetEncoding(20127).GetString(br.ReadBytes(1));
                                switch (nAsciiFlag)
                                {
                                    case 1:
                                        if (sStr.ToLower() == "a") { nAsciiFlag = nAsciiFlag + 1; } else if (sStr.ToLower() == "d") { nAsciiFlag = 1; } else { nAsciiFlag = 0; }
                                        break;
                                    case 2:
                                        if (sStr.ToLower() == "t") { nAsciiFlag = nAsciiFlag + 1; } else if (sStr.ToLower() == "d") { nAsciiFlag = 1; } else { nAsciiFlag = 0; }
                                        break;
                                    case 3:
                                        if (sStr.ToLower() == "a") { blnChkDataFlag = true; } else if (sStr.ToLower() == "d") { nAsciiFlag = 1; } else { nAsciiFlag = 0; }
                                        break;
                                    default:
                                        if (sStr.ToLower() == "d") { nAsciiFlag = 1; } else { nAsciiFlag = 0; }
                                        break;
                                }
                                if (blnChkDataFlag)
                                {
                                    wh.dataChank = "data";
                                    //データチャンクのサイズ
                                    wh.dataChankSize = BitConverter.ToInt32(br.ReadBytes(4), 0);
                                    int nBytePerSec = wh.sampleRate * wh.blockSize;
                                    // Play time is the data size divided by bytes per second, in
                                    // milliseconds. For example, 88200 bytes at 22050 Hz with
                                    // 2-byte blocks gives 88200 / 44100 * 1000 = 2000 ms.
                                    wh.PlayTimeMs = (int)(wh.dataChankSize / (double)nBytePerSec * 1000);
                                    nRet = 1;
                                    break;
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    // This close also runs after a failure inside the inner try, because that
                    // catch swallows the error.
                    fs.Close();
                }
                else
                {
                    //ファイルない
                    nRet = 0;
                }
            }
            catch
            {
            }
            //書く
            nResult = nRet;
            return wh;
        }

        /// <summary>
        /// True only when the format ID, channel count, sample rate and bits per sample all equal
        /// the expected values; checking stops at the first mismatch. Block size, byte rate and
        /// data size are not compared, and any exception returns false.
        /// </summary>
        public static bool ChkWaveHeader(WaveHeaderObj wh, short nFmtID, short nCh, int nSampleRate, short nBitPerSample)
        {
            bool bValRet = false;

            try
            {
                bool bValhk = true;
                if (wh.formatID != nFmtID) { bValhk = false; }
                if ((bValhk == true) && (wh.channel != nCh)) { bValhk = false; }
                if ((bValhk == true) && (wh.sampleRate != nSampleRate)) { bValhk = false; }
                if ((bValhk == true) && (wh.bitPerSample != nBitPerSample)) { bValhk = false; }
                bValRet = bValhk;
            }
            catch
            {
            }
            return bValRet;
        }


        /// <summary>
        ///  2013/4/4 拡張子の関連付け設定
        /// </summary>
        public static void SetAppFile()
        {
            // Writes the association under HKEY_CLASSES_ROOT. The extension key's default value
            // names a ProgID equal to the product name, and that ProgID holds the description, the
            // open verb's label, its command line and the default icon. The command quotes the
            // executable path and passes the opened file as %1, so paths with spaces arrive as one
            // argument. If a step throws, the keys written before it stay in place.
            try
            {
                //関連付けするファイルのプロパティ文字列
                string sProp = Application.ProductName;
                //ファイルを開く関連付けされたアプリケーションのパスとコマンドライン引数
                string rStrAppPathArgs = "\"" + Application.ExecutablePath + "\" %1";

                string sMyIconPath = Application.StartupPath + @"\AppFileIcon.ico";
                int Index = 0;
                RegistryKey regKey1 = Registry.ClassesRoot.CreateSubKey(AppOrg.APP_F_EXT); //ファイル拡張子"."とアプリケーション名の関連づけ
                regKey1.SetValue("", sProp);
                regKey1.Close();

                RegistryKey regKey2 = Registry.ClassesRoot.CreateSubKey(sProp);
                regKey2.SetValue("", AppOrg.APP_F_DESCRIPTION);
                regKey2.Close();
                regKey2 = Registry.ClassesRoot.CreateSubKey(sProp + @"\shell\open");       //アイテム
                regKey2.SetValue("", AppOrg.APP_F_VERB_DESCRIPTION);
                regKey2.Close();
                regKey2 = Registry.ClassesRoot.CreateSubKey(sProp + @"\shell\open\command"); //コマンドライン
                regKey2.SetValue("", rStrAppPathArgs);
                regKey2.Close();

                RegistryKey regKey3 = Registry.ClassesRoot.CreateSubKey(sProp + @"\DefaultIcon");     //アイコン
                // The ",0" suffix selects the first icon in the .ico file next to the executable.
                regKey3.SetValue("", sMyIconPath + "," + Index.ToString());
                regKey3.Close();
            }
            catch
            {
            }

        }

        /// <summary>
        /// 2013/4/4 拡張子の関連付け消去
        /// </summary>
        public static void ClrAppFile()
        {
            // Deletes the extension key and then the ProgID tree. If the first delete throws, for
            // example because the key does not exist, the catch skips the second one.
            try
            {
                //関連付けするファイルのプロパティ文字列
                string sProp = Application.ProductName;

                Registry.ClassesRoot.DeleteSubKeyTree(AppOrg.APP_F_EXT); //ファイル拡張子"."とアプリケーション名の関連づけ
                Registry.ClassesRoot.DeleteSubKeyTree(sProp);
            }
            catch
            {
            }
        }

        /// <summary>
        ///  2013/5/10 アプリのバージョン変更を検出し、拡張子の関連付けを更新する
        /// </summary>
        public static void ChkSetAppVer()
        {
            // Compares the running assembly version with the AppVer value under the user Settings
            // key. A missing value reads as "", so a first run also counts as a change. On a
            // change the new version is stored first, then the file association is cleared and
            // rewritten so its command and icon paths point at the current executable.
            try
            {
                // アプリケーションのバージョン歴と比較して、アップグレードを検出
                string sAppVerNow = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                string sAppVerOld = GetStringReg(AppOrg.m_rrtRegRoot_Usr, AppOrg.m_sRegKey_Usr_Set, AppOrg.ST_REGVAL_APPVER);

                if (sAppVerNow != sAppVerOld)
                {
                    SetStringReg(AppOrg.m_rrtRegRoot_Usr, AppOrg.m_sRegKey_Usr_Set, AppOrg.ST_REGVAL_APPVER, sAppVerNow);
                    //プログラムファイルの関連付けを更新 ADD:2013/4/4
                    ClrAppFile();
                    SetAppFile();
                }
            }
            catch
            {
            }
        }
    }
}
