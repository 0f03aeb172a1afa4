/*
 * Static helpers shared across the program: an SMS row insert over OLE DB, reading and exporting
 * FarPoint spread data, fixed-width padding, numeric checks, FTP download and rendering a web page
 * into image files. The Capture overloads form a chain. The lighter ones map an extension to an
 * ImageFormat and call a core overload. The core overload loads the page in an off-screen
 * WebBrowser, draws it to a bitmap, cuts it into page slices or keeps it whole, and lets rename
 * pick file names that do not overwrite existing files. The FTP settings and the logger are read
 * once into static fields.
 */
using System;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Net;
using System.Globalization;
using System.Drawing;
using System.Drawing.Imaging;

using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;

using log4net;
using System.Reflection;
using System.Text.RegularExpressions; 

namespace Common
{
    public static class CommonFunctions
    {
        /// <summary>
        /// log4net logger named after CommonFunctions; sbAddLog and the Capture overloads write
        /// through it.
        /// </summary>
        static ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        //2024-09-12 신규 이미지서버 경로 변경.
        static readonly string msSourceFTPIP = System.Configuration.ConfigurationManager.AppSettings["SourceFTPIP"] ?? "ftp://203.0.113.10";
        /// <summary>
        /// FTP login values are read from app settings when the type initialises; an absent key
        /// leaves the value null.
        /// </summary>
        static readonly string msSourceFTPID = System.Configuration.ConfigurationManager.AppSettings["SourceFTPID"]; //로그인 ID
        static readonly string msSourceFTPPWD = System.Configuration.ConfigurationManager.AppSettings["SourceFTPPWD"]; //로그인 패스워드

        /// <summary>
        /// Separator line that sbAddLog writes above or below an entry when asked.
        /// </summary>
        const string msLineBoldDep = "━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━";

        public const int miSpreadRowHeight = 22;
        /// <summary>
        /// 문자 메세지 발송
        /// </summary>
        /// <param name="rsPhoneNo">받는사람 폰번호</param>
        /// <param name="rsMessage">메세지</param>
        /// <returns>성공 업무 처리 건수</returns>
        public static int SendSMSMessage(string rsMessage, string rsPhoneNo, string rsSendPhoneNo)
        {
            // Stays 0 unless the insert runs; on success it holds the ExecuteNonQuery row count,
            // so callers can treat 0 as not sent.
            int iRetVal = 0;

            try
            {
                OleDbConnection conn = new OleDbConnection();
                // The connection string comes from the SMSConnectionString app setting. If the key
                // is absent, Open fails inside the inner try and the error goes to the message
                // box.
                conn.ConnectionString = System.Configuration.ConfigurationManager.AppSettings["SMSConnectionString"];
                OleDbCommand cmd = new OleDbCommand();

                try
                {
                    conn.Open();

                    string ssql = "";
                    ssql += "INSERT INTO SUREMSG ";
                    ssql += "                   (";
                    ssql += "                    USERCODE ,";
                    ssql += "                    INTIME ,";
                    ssql += "                    REQTIME ,";
                    ssql += "                    CALLPHONE ,";
                    ssql += "                    SENDNAME ,";
                    ssql += "                    REQPHONE ,";
                    ssql += "                    MSG ,";
                    ssql += "                    RESULT ,";
                    ssql += "                    KIND ";
                    ssql += "                   )";
                    ssql += "         VALUES";
                    ssql += "                   (";
                    ssql += "                    'USERCODE_PLACEHOLDER' ,";
                    // OLE DB binds '?' markers by position, not by the @names below, so the four
                    // AddWithValue calls must stay in the order INTIME, CALLPHONE, REQPHONE, MSG.
                    ssql += "                    ? ,";
                    ssql += "                    '00000000000000' ,";
                    ssql += "                    ? ,";
                    ssql += "                    'Error batch' ,";
                    ssql += "                    ? ,";
                    ssql += "                    ? ,";
                    ssql += "                    '0' ,";
                    ssql += "                    'M'";
                    ssql += "                   )";

                    cmd.Connection = conn;
                    cmd.CommandText = ssql;
                    // INTIME is the local time as 14 digits, yyyyMMddHHmmss.
                    cmd.Parameters.AddWithValue("@INTIME", DateTime.Now.ToString("yyyyMMddHHmmss"));
                    // Dashes are stripped, so "02-123-4567" is stored as "021234567". A null
                    // rsPhoneNo throws here, ends in the message box and leaves 0 as the result;
                    // the other two values fall back to "".
                    cmd.Parameters.AddWithValue("@CALLPHONE", rsPhoneNo.Replace("-", ""));
                    cmd.Parameters.AddWithValue("@REQPHONE", rsSendPhoneNo ?? "");
                    cmd.Parameters.AddWithValue("@MSG", rsMessage ?? "");
                    iRetVal = cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    // Failures are shown to the user and not rethrown, so the caller sees only the
                    // 0 result.
                    MessageBox.Show("Error : " + ex.Message);
                }
                finally
                {
                    cmd.Dispose();
                    conn.Dispose();
                }
            }
            catch
            {
                // Covers errors outside the inner try and returns the unchanged count.
                return iRetVal;
            }
            return iRetVal;
        }

        /// <summary>
        /// 스프레드 데이터 추출
        /// </summary>
        /// <param name="riRow"></param>
        /// <param name="rsColID"></param>
        /// <param name="spdSheet"></param>
        /// <returns></returns>
        public static string getText(int riRow, string rsColID, FarPoint.Win.Spread.SheetView spdSheet)
        {
            try
            {
                // Finds the column by rsColID and returns the cell value as a string. An empty
                // cell, whose Value is null, throws; the catch rethrows a new Exception that
                // carries only the message.
                return spdSheet.Cells[riRow, spdSheet.Columns[rsColID].Index].Value.ToString();
            }
            catch (Exception fe)
            {
                throw new Exception(fe.Message);
            }
        }
        //로그추가 
        public static void sbAddLog(string rsLogMsg, TextBox rTxtBox, bool rbAppendStartBold = false, bool rbAppendEndBold = false)
        {
            // The text box line gets a minute-precision timestamp, while the log4net entry below
            // receives rsLogMsg alone, with no separators.
            string ssval = "[" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "] " + rsLogMsg;

            if (rbAppendStartBold) rTxtBox.AppendText(msLineBoldDep + Environment.NewLine);
            rTxtBox.AppendText(ssval + Environment.NewLine);
            logger.Info(rsLogMsg);
            if(rbAppendEndBold) rTxtBox.AppendText(msLineBoldDep + Environment.NewLine);
        }

        /// <summary>
        /// String To Date Format
        /// </summary>
        /// <param name="rsDate"></param>
        /// <returns></returns>
        public static string FormatStringToDate(string rsDate)
        {
            // Only the empty string short-circuits. Null falls through to ParseExact and throws,
            // as does any text that is not exactly yyyyMMdd.
            if (rsDate == "")
            {
                return "";
            }

            // A null provider makes ParseExact use the current culture; the output is the same
            // digits with dashes inserted.
            return DateTime.ParseExact(rsDate, "yyyyMMdd", null).ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// String To Time Format
        /// </summary>
        /// <param name="rsTime"></param>
        /// <returns></returns>
        public static string FormatStringToTime(string rsTime)
        {
            if (rsTime == "")
            {
                return "";
            }

            // Example: "093015" becomes "09:30:15". Input must be exactly six digits in HHmmss
            // with the hour 00-23, otherwise FormatException.
            return DateTime.ParseExact(rsTime, "HHmmss", null).ToString("HH:mm:ss");
        }

        public static string MakeSpaceLen(string rsVal, int riLen)
        {
            try
            {
                // Width is measured with clsCommonVB.LengthH, not string.Length, and both loops
                // below work in that measure.
                int istrLen = CommonVB.clsCommonVB.LengthH(rsVal);
                // Drops one character from the end at a time, measuring again after each cut,
                // until the width fits riLen.
                while (istrLen > riLen)
                {
                    rsVal = rsVal.Substring(0, rsVal.Length - 1);
                    istrLen = CommonVB.clsCommonVB.LengthH(rsVal);
                }

                // Pads on the right by counting riLen down to the measured width; if LengthH
                // reports 3 and riLen is 5, two spaces are appended.
                while (riLen - istrLen > 0)
                {
                    rsVal += " ";
                    riLen--;
                }
            }
            catch
            {
                // On any exception the value is returned as it stood at that moment, possibly
                // already shortened.
                return rsVal;
            }
            return rsVal;
        }

        /// <summary>
        /// Same fit-then-pad logic as MakeSpaceLen, but the spaces go on the left, right-aligning
        /// the text. A measured width of 3 with riLen 5 puts two spaces in front.
        /// </summary>
        public static string MakeSpaceLenL(string rsVal, int riLen)
        {
            try
            {
                int istrLen = CommonVB.clsCommonVB.LengthH(rsVal);
                while (istrLen > riLen)
                {
                    rsVal = rsVal.Substring(0, rsVal.Length - 1);
                    istrLen = CommonVB.clsCommonVB.LengthH(rsVal);
                }

                while (riLen - istrLen > 0)
                {
                    rsVal = " " + rsVal;
                    riLen--;
                }
            }
            catch
            {
                return rsVal;
            }
            return rsVal;
        }

        //2016-05-12 수치 체크
        public static bool IsNumeric(object expression)
        {
            // Null is rejected first so that the ToString calls below cannot fail.
            if (expression == null)
                return false;

            double number;
            bool retNum;

            if (expression is string)
            {
                System.Globalization.CultureInfo cinfo;

                // Strings starting with $ are parsed with en-US culture so the dollar sign counts
                // as the currency symbol; all other strings use the invariant culture.
                if (((string)expression).StartsWith("$"))
                    cinfo = new System.Globalization.CultureInfo("en-US", true);
                else
                    cinfo = CultureInfo.InvariantCulture;

                // NumberStyles.Any allows group separators, signs, exponents and currency. So
                // "$1,200.50" passes, and under the invariant culture "1,5" passes too, read as
                // 15.
                if (Double.TryParse((string)expression, System.Globalization.NumberStyles.Any, cinfo, out number))
                    return true;
            }
            else
            {
                // Non-string values are tested through their ToString text, using the current
                // culture and default styles.
                if (Double.TryParse(expression.ToString(), out number))
                    return true;
            }

            // Fallback: text that parses as a Boolean, such as "True" or "false", also counts as
            // numeric here.
            if (Boolean.TryParse(expression.ToString(), out retNum))
                return true;

            return false;
        }


        /// <summary>
        /// spread to excel 파일 만들기
        /// </summary>
        /// <param name="spd">spread</param>
        /// <param name="rsPath">주소</param>
        /// <param name="rsFileName">파일명</param>
        /// <returns></returns>
        public static string saveSpreadToExcel(FpSpread spd, string rsPath, string rsFileName)
        {
            // The folder is created before the try, so a bad path throws to the caller instead of
            // producing the empty-string result.
            DirectoryInfo Folder = new DirectoryInfo(rsPath);
            if (!Folder.Exists)  //폴더 유뮤
            {
                Folder.Create();    //폴더 생성
            }
            try
            {
                string ssDate = "";

                // Spaces are removed and a yyyyMMddHHmmss timestamp is appended, so "Daily Report"
                // becomes "DailyReport" plus 14 digits plus ".xls".
                rsFileName = rsFileName.Replace(" ", "");
                // The active sheet is unprotected for the save and stays unprotected afterwards.
                spd.ActiveSheet.Protect = false;
                ssDate = DateTime.Now.ToString("yyyyMMddHHmmss");
                // Writes the spread as .xls with custom column headers only; the returned path is
                // built the same way, so it names the file just written.
                spd.SaveExcel(rsPath + @"\" + rsFileName + ssDate + ".xls", IncludeHeaders.ColumnHeadersCustomOnly);

                return rsPath + @"\" + rsFileName + ssDate + ".xls";

            }
            catch (Exception)
            {
                // Any save failure is reported only as an empty string.
                return "";
            }
            finally
            {
            }

        }
        /// <summary>
        /// image를 ftp에서 가져와 로컬 path에 저장
        /// </summary>
        /// <param name="rsFileName">서버에 저장된경로+파일명</param>
        /// <param name="rsLocalPath">내PC에 저장될 경로</param>
        /// <param name="rsLocalFileName">내PC에 저장될 파일명</param>
        public static void sbGetServerToLocal(string rsFileName, string rsLocalPath, string rsLocalFileName)
        {
            // Every failure, from parsing the URI to writing the file, is swallowed, so the caller
            // cannot tell whether the file arrived.
            try
            {
                string source = msSourceFTPIP + rsFileName;

                Uri fileUri = new Uri(source);

                // Only ftp URIs are downloaded; any other scheme returns quietly, and a malformed
                // URI throws in the Uri constructor and lands in the catch.
                if (fileUri.Scheme != Uri.UriSchemeFtp)
                {
                    return;
                }

                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(source);
                // Binary, passive-mode transfer; KeepAlive false closes the control connection
                // after this request.
                request.UseBinary = true;
                request.Method = WebRequestMethods.Ftp.DownloadFile;
                // Uses the SourceFTPID and SourceFTPPWD values read from app settings.
                request.Credentials = new NetworkCredential(msSourceFTPID, msSourceFTPPWD);
                request.KeepAlive = false;
                request.UsePassive = true;


                FtpWebResponse response = (FtpWebResponse)request.GetResponse();

                Stream st = response.GetResponseStream();
                // FileMode.Create overwrites a local file of the same name; rsLocalPath must
                // already exist.
                var fs = new FileStream(rsLocalPath + @"\" + rsLocalFileName, FileMode.Create);

                int bufferSize = 2048;
                byte[] byteBuffer = new byte[bufferSize];

                // Copies the response in 2048-byte chunks until Read returns 0.
                int bytesRead = st.Read(byteBuffer, 0, bufferSize);

                while (bytesRead > 0)
                {
                    fs.Write(byteBuffer, 0, bytesRead);
                    bytesRead = st.Read(byteBuffer, 0, bufferSize);
                }

                fs.Close();
                response.Close();


            }
            catch (Exception)
            {

            }

        }

        #region Capture
        /// <summary>
        /// Core capture with a size check. Renders strURL off-screen, then either splits it into
        /// numbered page images or saves one image. bFail is set when an exception occurs or the
        /// last file written is under 50 KB. bFail is only ever set to true here, so one flag can
        /// be passed through several captures.
        /// </summary>
        public static void Capture(string strURL, string strFileName, string strSep, string strExe, ref bool bFail, ImageFormat imgFormat, bool bCut, int iSeqLen, int outImageCount)
        {
            bool bSuccess = false;
            string strMaxFileName = "";
            double dbMaxFileLen = 0;
            try
            {
                string strForm = "";
                int pageH = -1;
                int naviH = -1;

                WebBrowser pWeb = new WebBrowser();
                pWeb.ScrollBarsEnabled = false;
                pWeb.ScriptErrorsSuppressed = true;

                pWeb.Navigate(strURL);

                // Pumps messages until the page reports Complete. The WebBrowser control needs an
                // STA thread, so this must run on one.
                while (!(pWeb.ReadyState == WebBrowserReadyState.Complete))
                {
                    Application.DoEvents();
                }


                // Resizing to the body's full scroll size lets the whole page, not just a visible
                // window, be drawn to the bitmap.
                pWeb.Width = pWeb.Document.Body.ScrollRectangle.Width;
                pWeb.Height = pWeb.Document.Body.ScrollRectangle.Height;

                // Heights that are exact multiples of 1008 use 1008 as the page height. Other
                // heights are looked up in the table, and unlisted ones fall to B5 with 655.
                if (pWeb.Height % 1008 == 0)
                {
                    strForm = "A4";
                    pageH = 1008;
                }
                else
                {
                    switch (pWeb.Height)
                    {
                        case 1069:
                        case 1282:
                        case 1496:
                        case 1710:
                        case 1924:
                        case 2138:
                        case 2775:
                            strForm = "A4";
                            pageH = 756;
                            break;
                        case 925: //결과지
                        case 1110:
                        case 1295:
                        case 1480:
                        case 1665:
                        case 1850:
                            strForm = "B5";
                            pageH = 655;
                            break;
                        case 2245: //의뢰서
                        case 2294:
                        case 3624:
                        case 3700:
                        case 4625:
                        case 5550:
                        case 6414:
                            strForm = "A4";
                            pageH = 925;
                            break;
                        case 6040: //골수검사: 6040이나 6769 검/pdf m/pdf
                        case 6769:
                            strForm = "A4";
                            pageH = 1024; //m/pdf 
                            break;
                        case 8739: //골수검사: 8739/검  m/pdf
                            strForm = "A4";
                            pageH = 971;
                            break;
                        case 10872: //골수검사: 10872/검
                            strForm = "A4";
                            pageH = 1208;
                            break;
                        case 2416: //골수 검/pdf
                            strForm = "A4";
                            pageH = 1073;
                            break;
                        case 2502: //골수--m/pdf자체
                            strForm = "B5";
                            pageH = 1251;
                            break;
                        case 4780: //골수--m/pdf자체
                            strForm = "A4";
                            pageH = 1195;
                            break;
                        case 2480: //골수--m/pdf자체
                            strForm = "A4";
                            pageH = 1240;
                            break;
                        case 2394: //골수--m/pdf자체
                            strForm = "A4";
                            pageH = 1197;
                            break;
                        case 2388: //골수--m/pdf자체
                            strForm = "A4";
                            pageH = 1194;
                            break;
                        case 2474:
                            strForm = "A4";
                            pageH = 1237;
                            break;
                        case 2486:
                            strForm = "A4";
                            pageH = 1243;
                            break;
                        case 2484:
                            strForm = "A4";
                            pageH = 1242;
                            break;
                        default:
                            strForm = "B5";
                            pageH = 655;
                            break;
                    }
                }
                naviH = pWeb.Height;
                // A positive outImageCount overrides the table: the page height becomes Height /
                // outImageCount, so Height 3000 with 3 images gives 1000.
                if (outImageCount > 0)
                {
                    pageH = pWeb.Height / outImageCount;
                }

                // Integer division. A page shorter than pageH gives 0, the cut loop then writes
                // nothing, bSuccess stays false and bFail is set.
                int iTolCnt = pWeb.Height / pageH;
                if (iTolCnt < 0)
                {
                    logger.Info("err: 파일크기 체크 실패!! , " + System.Environment.NewLine);
                    logger.Info("    " + strURL + System.Environment.NewLine);
                    logger.Info("    " + pWeb.Height.ToString() + System.Environment.NewLine);
                }
                // Two full-page bitmaps are drawn; the slices and the single image are both cut
                // from pic2.
                Bitmap pic = new Bitmap(pWeb.Width, pWeb.Height);
                pWeb.DrawToBitmap(pic, new Rectangle(0, 0, pWeb.Width, pWeb.Height));

                Bitmap pic2 = new Bitmap(pWeb.Width, pWeb.Height);
                pWeb.DrawToBitmap(pic2, new Rectangle(0, 0, pWeb.Width, pWeb.Height));

                Rectangle pr;
                Bitmap pb;

                System.Drawing.Imaging.PixelFormat bPF;

                bPF = pic2.PixelFormat;
                if (bCut)
                {
                    logger.Info("cut , make : Height : " + pWeb.Height.ToString() + " , TotalPage : " + iTolCnt.ToString() + System.Environment.NewLine);
                    for (int i = 1; i <= iTolCnt; i++)
                    {
                        // Each slice is naviH / iTolCnt tall, not pageH, so the page is divided
                        // evenly. Height 2138 with table pageH 756 gives 2 slices of 1069 rows at
                        // y 0 and 1069; rows left over by the division are not saved.
                        pr = new Rectangle(0, (naviH / iTolCnt) * (i - 1), pWeb.Width, naviH / iTolCnt);
                        pb = pic2.Clone(pr, bPF);

                        // The name is strFileName, strSep, the 1-based index padded to iSeqLen
                        // digits, then the extension: "scan", "_", iSeqLen 2 and page 3 give
                        // "scan_03.jpg".
                        strMaxFileName = strFileName + strSep + i.ToString().PadLeft(iSeqLen, '0') + "." + strExe;
                        //2014-06-05 파일명 중복처리
                        strMaxFileName = rename(strMaxFileName, strMaxFileName, strExe, i, iSeqLen);
                        // rename has already moved to a higher free sequence number if that name
                        // existed, so existing files are left untouched.
                        pb.Save(strMaxFileName, imgFormat);
                        pb.Dispose();


                        // Size in KB is checked for each slice, but bSuccess is overwritten every
                        // time, so only the last slice decides the outcome; under 50 KB counts as
                        // failure.
                        dbMaxFileLen = getFileLength(strMaxFileName);
                        if (dbMaxFileLen < 50)
                        {
                            bSuccess = false;
                        }
                        else
                        {
                            bSuccess = true;
                        }
                    }
                }
                else
                {
                    logger.Info("no cut , make : Height : " + pWeb.Height.ToString() + " , TotalPage : " + iTolCnt.ToString() + System.Environment.NewLine);
                    // Without cutting, the full height is saved as one image named strFileName
                    // plus the extension, with "(복사본)" added by rename when that name is taken.
                    pr = new Rectangle(0, 0, pWeb.Width, naviH);
                    pb = pic2.Clone(pr, bPF);

                    strMaxFileName = strFileName + "." + strExe;
                    strMaxFileName = rename(strMaxFileName, strMaxFileName, strExe);
                    pb.Save(strMaxFileName, imgFormat);
                    pb.Dispose();

                    dbMaxFileLen = getFileLength(strMaxFileName);
                    if (dbMaxFileLen < 50)
                    {
                        bSuccess = false;
                    }
                    else
                    {
                        bSuccess = true;
                    }

                }
                pic.Dispose();
                pic2.Dispose();
                pWeb.Dispose();

                if (!bSuccess)
                {
                    bFail = true;
                    // Logs the last file's size in KB with thousands separators, padded on the
                    // left to at least five characters.
                    logger.Info("err:" + strURL + " 파일 생성실패!! , 파일사이즈 : " + string.Format("{0:#,###}", dbMaxFileLen).PadLeft(5, ' ') + " KB");
                }

            }
            catch (Exception ee)
            {
                // Any exception, from navigation to saving, marks the capture as failed and logs
                // the message.
                bFail = true;
                logger.Info("err:" + strURL + " 파일 생성실패!!" + System.Environment.NewLine + ee.Message);
            }
        }

        ///<summary>
        ///파일 크기 KB로 리턴
        ///</summary>
        public static double getFileLength(string rsFilePath)
        {
            // Returns 0 for a missing file, otherwise bytes / 1024 as a fraction, so 51200 bytes
            // gives 50.0.
            double dRtn = 0;
            FileInfo imageFile = new FileInfo(rsFilePath);
            if (imageFile.Exists)
            {
                dRtn = Convert.ToDouble(imageFile.Length) / 1024;
            }
            return dRtn;
        }

        /// <summary>
        /// Core capture without a size check or failure flag. The strForm passed in is replaced
        /// from the height table and, when cutting, is written into each file name; only exceptions
        /// and the unsaved case are logged.
        /// </summary>
        public static void Capture(string strURL, string strFileName, string strSep, string strForm, string strExe, ImageFormat imgFormat, bool bCut, int iSeqLen)
        {
            bool bSuccess = false;
            string strMaxFileName = "";
            try
            {
                int pageH = -1;
                int naviH = -1;

                WebBrowser pWeb = new WebBrowser();
                pWeb.ScrollBarsEnabled = false;
                pWeb.ScriptErrorsSuppressed = true;

                pWeb.Navigate(strURL);

                while (!(pWeb.ReadyState == WebBrowserReadyState.Complete))
                {
                    Application.DoEvents();
                }

                pWeb.Width = pWeb.Document.Body.ScrollRectangle.Width;
                pWeb.Height = pWeb.Document.Body.ScrollRectangle.Height;

                // Shorter table than the other core overload, with no multiple-of-1008 rule;
                // unlisted heights get B5 and a 655-pixel page.
                switch (pWeb.Height)
                {
                    case 1069:
                    case 1282:
                    case 1496:
                    case 1710:
                    case 1924:
                    case 2138:
                    case 2775:
                        strForm = "A4";
                        pageH = 756;
                        break;
                    case 925:
                    case 1110:
                    case 1295:
                    case 1480:
                    case 1665:
                    case 1850:
                        strForm = "B5";
                        pageH = 655;
                        break;
                    case 3700:
                    case 4625:
                    case 5550:
                    case 6414:
                        strForm = "A4";
                        pageH = 925;
                        break;
                    default:
                        strForm = "B5";
                        pageH = 655;
                        break;
                }
                naviH = pWeb.Height;

                // Same integer page count and even slicing as the other overload. With Height
                // below pageH the count is 0, no slice is written and the failure message below is
                // logged.
                int iTolCnt = pWeb.Height / pageH;
                if (iTolCnt < 0)
                {
                    logger.Info("err: 파일크기 체크 실패!! , " + System.Environment.NewLine);
                    logger.Info("    " + strURL + System.Environment.NewLine);
                    logger.Info("    " + pWeb.Height.ToString() + System.Environment.NewLine);
                }
                Bitmap pic = new Bitmap(pWeb.Width, pWeb.Height);
                pWeb.DrawToBitmap(pic, new Rectangle(0, 0, pWeb.Width, pWeb.Height));

                Bitmap pic2 = new Bitmap(pWeb.Width, pWeb.Height);
                pWeb.DrawToBitmap(pic2, new Rectangle(0, 0, pWeb.Width, pWeb.Height));

                Rectangle pr;
                Bitmap pb;

                System.Drawing.Imaging.PixelFormat bPF;

                bPF = pic2.PixelFormat;

                if (bCut)
                {
                    logger.Info("make : Height : " + pWeb.Height.ToString() + " , TotalPage : " + iTolCnt.ToString() + System.Environment.NewLine);
                    for (int i = 1; i <= iTolCnt; i++)
                    {
                        pr = new Rectangle(0, (naviH / iTolCnt) * (i - 1), pWeb.Width, naviH / iTolCnt);
                        pb = pic2.Clone(pr, bPF);

                        // The form label is part of the name: "scan", "_", page 1, iSeqLen 2 and
                        // form A4 give "scan_01_A4.jpg".
                        strMaxFileName = strFileName + strSep + i.ToString().PadLeft(iSeqLen, '0') + strSep + strForm + "." + strExe;
                        //2014-06-05 파일명 중복처리
                        strMaxFileName = rename(strMaxFileName, strMaxFileName, strExe, i, iSeqLen);
                        pb.Save(strMaxFileName, imgFormat);
                        pb.Dispose();

                        // Success is set once any slice is saved; file sizes are not checked here.
                        bSuccess = true;
                    }
                }
                else
                {
                    // Redraws the page into pic and saves that full-height bitmap under the name
                    // rename chose.
                    pWeb.DrawToBitmap(pic, new Rectangle(0, 0, pWeb.Width, pWeb.Height));

                    strMaxFileName = strFileName + "." + strExe;
                    strMaxFileName = rename(strMaxFileName, strMaxFileName, strExe);
                    pic.Save(strMaxFileName, imgFormat);

                    bSuccess = true;
                }
                pic.Dispose();
                pic2.Dispose();
                pWeb.Dispose();

                if (!bSuccess)
                {
                    logger.Info("err:" + strURL + " 파일 생성실패!!");
                }

            }
            catch (Exception ee)
            {
                logger.Info("err:" + strURL + " 파일 생성실패!!" + System.Environment.NewLine + ee.Message);
            }
        }

        /// <summary>
        /// 여기서 존재하면 자동 copy 문자를 붙인다.
        /// 호출 재귀함수를 호출한다.
        /// </summary>
        /// <param name="strOldName"></param>
        /// <param name="strNewName"></param>
        /// <param name="strExe"></param>
        /// <returns></returns>
        public static string rename(string strOldName, string strNewName, string strExe)
        {
            // The candidate inserts "(복사본)" before the extension, after removing every occurrence
            // of "." + strExe: "a.jpg" becomes "a(복사본).jpg".
            string newName = strNewName.Replace("." + strExe, "") + "(복사본)." + strExe;

            // Recurses until a name is free, so with "a.jpg" and "a(복사본).jpg" both present the
            // result is "a(복사본)(복사본).jpg".
            if (File.Exists(strNewName))
            {
                strNewName = rename(strNewName, newName, strExe);
                return strNewName;
            }
            else
            {
                return strNewName;
            }
        }
        /// <summary>
        /// Sequence-aware variant: it replaces the last iSeqLen characters before the extension
        /// with iSeq + 1, zero-padded, instead of adding a suffix.
        /// </summary>
        public static string rename(string strOldName, string strNewName, string strExe, int iSeq, int iSeqLen)
        {
            // Example: "scan_03.jpg", iSeq 3 and iSeqLen 2 give the candidate "scan_04.jpg". A
            // base shorter than iSeqLen makes Substring throw, which propagates to the caller.
            string newName = strNewName.Replace("." + strExe, "").Substring(0, strNewName.Replace("." + strExe, "").Length - iSeqLen) + Convert.ToString(iSeq + 1).PadLeft(iSeqLen, '0') + "." + strExe;


            // Each recursion raises iSeq by one, so the first unused number at or above the
            // requested name is returned.
            if (File.Exists(strNewName))
            {
                strNewName = rename(strNewName, newName, strExe, iSeq + 1, iSeqLen);
                return strNewName;
            }
            else
            {
                return strNewName;
            }
        }
        public static void Capture(string strURL, string strFileName, string strSep, ref bool rbFail, int outImageCount, string strExe = "jpg", bool bCut = false, int iSeqLen = 2)
        {
            // JPG, TIFF and PNG are matched case-insensitively. Any other extension keeps JPEG
            // encoding, while the file still gets strExe as its extension.
            ImageFormat IF = ImageFormat.Jpeg;

            switch (strExe.ToUpper())
            {
                case "JPG":
                    IF = ImageFormat.Jpeg;
                    break;
                case "TIFF":
                    IF = ImageFormat.Tiff;
                    break;
                case "PNG":
                    IF = ImageFormat.Png;
                    break;
            }

            // Forwards to the size-checking core overload, passing rbFail through by reference.
            CommonFunctions.Capture(strURL, strFileName, strSep, strExe, ref rbFail, IF, bCut, iSeqLen, outImageCount);
        }
        public static void Capture(string strURL, string strFileName, string strSep, string strForm, string strExe = "jpg", bool bCut = false, int iSeqLen = 2)
        {
            ImageFormat IF = ImageFormat.Jpeg;

            switch (strExe.ToUpper())
            {
                case "JPG":
                    IF = ImageFormat.Jpeg;
                    break;
                case "TIFF":
                    IF = ImageFormat.Tiff;
                    break;
                case "PNG":
                    IF = ImageFormat.Png;
                    break;
            }
            // Same extension mapping as the overload above, forwarding to the core overload that
            // has no failure flag.
            CommonFunctions.Capture(strURL, strFileName, strSep, strForm, strExe, IF, bCut, iSeqLen);

        }


        #endregion

        #region 데이터 테이블 변환 ChangeToDataTable() 2012-01-13
        /// <summary>
        /// DataTable 양식 맞춤 (Select로 가져올 결과 틀을 만듬)
        /// </summary>
        /// <param name="r_Dt">빈 데이터 테이블</param>
        /// <param name="r_Dr">SQL문에서 Select 검색구문</param>
        /// <returns></returns>
        public static DataTable ChangeToDataTable(DataTable r_Dt, DataRow[] r_Dr)
        {
            int intLoop = 0;

            DataTable dt = new DataTable();

            try
            {
                // Name, type and caption are copied from the table that owns r_Dr[0]. An empty
                // array throws here, and the catch returns a table with no columns.
                for (int i = 0; i < r_Dr[0].Table.Columns.Count; i++)
                {
                    DataColumn pColumn = new DataColumn();

                    pColumn.ColumnName = r_Dr[0].Table.Columns[i].ColumnName;       //Column Name
                    pColumn.DataType = r_Dr[0].Table.Columns[i].DataType;           //DataType 형
                    pColumn.Caption = r_Dr[0].Table.Columns[i].Caption;             //Column Text

                    dt.Columns.Add(pColumn);
                }

                //데이타 입력
                for (int ik = 0; ik < r_Dr.Length; ik++)
                {
                    DataRow Newrow = dt.NewRow();

                    Newrow.BeginEdit();

                    for (intLoop = 0; intLoop < dt.Columns.Count; intLoop++)
                    {
                        // Values are copied by position: column i of each source row goes to
                        // column i of the result.
                        Newrow[intLoop] = r_Dr[ik][intLoop];
                    }
                    Newrow.EndEdit();

                    dt.Rows.Add(Newrow);
                }

                return dt;
            }
            catch (Exception)
            {
                // On error, the table built so far is returned with whatever columns and rows it
                // already holds.
                return dt;
            }
        }

        /// <summary>
        /// DataTable 양식 맞춤 (Sheet Tag 사용 코드와 테이터 테이블의 컬럼명과 일치시킴, 동적 쿼리에 사용)
        /// </summary>
        /// <param name="r_Dt">데이터 테이블</param>
        /// <param name="r_sheet">스프레드시트</param>
        /// <returns></returns>
        public static DataTable ChangeToDataTable(DataTable r_Dt, SheetView r_sheet)
        {
            int j = 0;

            DataTable dt = new DataTable();

            //Spread의 마지막 Row 까지
            try
            {
                // Creates one string column per sheet column, named by its Tag, or by its index
                // ("0", "1", ...) when the Tag is null or blank.
                for (int i = 0; i < r_sheet.ColumnCount; i++)
                {
                    if (Convert.ToString(r_sheet.Columns.Get(i).Tag).Trim() == "")
                    {
                        dt.Columns.Add(new DataColumn(i.ToString()));
                    }
                    else
                    {
                        dt.Columns.Add(new DataColumn(r_sheet.Columns.Get(i).Tag.ToString()));
                    }
                }

                //데이타 입력
                for (int i = 0; i < r_Dt.Rows.Count; i++)
                {
                    DataRow Newrow = dt.NewRow();

                    Newrow.BeginEdit();

                    j = 0;

                    foreach (DataColumn dc in dt.Columns)
                    {
                        try
                        {
                            // Values are matched by name from r_Dt and stored trimmed as text. A
                            // name r_Dt lacks throws, and the catch stores "" at position j, which
                            // tracks the same column.
                            Newrow[dc.ColumnName] = r_Dt.Rows[i][dc.ColumnName].ToString().Trim();
                        }
                        catch
                        {
                            Newrow[j] = "";
                        }
                        j = j + 1;
                    }

                    Newrow.EndEdit();

                    dt.Rows.Add(Newrow);
                }

                return dt;
            }
            catch (Exception)
            {
                // A duplicate Tag makes Columns.Add throw and ends here, with the columns added so
                // far and no rows.
                return dt;
            }
        }

        /// <summary>
        /// Like the sheet overload above, but each column is named by its Tag text with no index
        /// fallback.
        /// </summary>
        public static DataTable ChangeMoveDataTable(DataTable r_Dt, SheetView r_sheet)
        {
            //DataTable 안의 Column 명이 Null 이고 Tag가 입력 되어 있을 경우

            DataTable dt = new DataTable();

            //Spread의 마지막 Row 까지
            try
            {
                for (int i = 0; i < r_sheet.ColumnCount; i++)
                {
                    // A null or empty Tag gives an empty name, which DataTable replaces with a
                    // default such as "Column1"; such columns normally match nothing in r_Dt and
                    // receive "".
                    dt.Columns.Add(new DataColumn(Convert.ToString(r_sheet.Columns.Get(i).Tag)));
                }

                //데이타 입력
                for (int i = 0; i < r_Dt.Rows.Count; i++)
                {
                    DataRow Newrow = dt.NewRow();

                    Newrow.BeginEdit();

                    foreach (DataColumn dc in dt.Columns)
                    {
                        try
                        {
                            Newrow[dc.ColumnName] = r_Dt.Rows[i][dc.ColumnName].ToString().Trim();
                        }
                        catch
                        {
                            // Missing source columns are filled by name here, not by position.
                            Newrow[dc.ColumnName] = "";
                        }
                    }

                    Newrow.EndEdit();

                    dt.Rows.Add(Newrow);
                }

                return dt;
            }
            catch (Exception)
            {
                return dt;
            }
        }
        #endregion

        /// <summary>
        /// 로컬 아이피를 구한다.
        /// </summary>
        /// <returns></returns>
        public static string getIp()
        {
            // Resolves the local host name and returns the first address listed; on a machine with
            // several adapters that is whichever the resolver puts first.
            IPHostEntry he = Dns.GetHostByName(Dns.GetHostName());
            string strClientIP = he.AddressList[0].ToString();
            return strClientIP;
        }
    }
}
