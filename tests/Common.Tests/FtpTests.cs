/*
 * Starts a local pyftpdlib server over a temp folder that holds one random 5000-byte file, and
 * waits for its port. It then downloads that file and a missing one with sbGetServerToLocal. The
 * bytes must match, and the missing file must leave nothing behind. The server and the files are
 * removed in finally.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Common.Tests
{
    public class FtpTests
    {
        [Fact]
        public void ImageIsDownloadedFromServer()
        {
            string ssDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            string ssRoot = Directory.CreateDirectory(Path.Combine(ssDir, "server", "img")).Parent.FullName;
            byte[] image = new byte[5000];
            // Seed 1 gives the same bytes on every run.
            new Random(1).NextBytes(image);
            File.WriteAllBytes(Path.Combine(ssRoot, "img", "a.jpg"), image);

            // App.config 의 SourceFTPIP (ftp://127.0.0.1:2121) 에 SourceFTPID, SourceFTPPWD 로 로그인하는 로컬 FTP 서버
            Process server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                "-m pyftpdlib -i 127.0.0.1 -p 2121 -d \"" + ssRoot + "\" -u imgftp -P Img-2121") { UseShellExecute = false });
            try
            {
                // Polls at most 100 times with 100 ms between tries, about 10 seconds, then goes
                // on even if the port never opened.
                for (int i = 0; i < 100 && !IsListening(); i++) Thread.Sleep(100);

                CommonFunctions.sbGetServerToLocal("/img/a.jpg", ssDir, "a.jpg");
                CommonFunctions.sbGetServerToLocal("/img/none.jpg", ssDir, "none.jpg");

                Assert.Equal(image, File.ReadAllBytes(ssDir + @"\" + "a.jpg"));
                Assert.False(File.Exists(ssDir + @"\" + "none.jpg"));
            }
            finally
            {
                server.Kill();
                server.WaitForExit();
                Directory.Delete(ssDir, true);
                // Deleted on its own after the folder, because on Linux the backslash is part of
                // the file name, so this file lies next to ssDir, not inside it.
                File.Delete(ssDir + @"\" + "a.jpg");
            }
        }

        private static bool IsListening()
        {
            try
            {
                // The TcpClient constructor connects at once and throws SocketException while
                // nothing is listening.
                using (new TcpClient("127.0.0.1", 2121)) return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
