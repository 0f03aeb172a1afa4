/*
 * Runs the capture and file-naming helpers of CommonFunctions against generated HTML pages on
 * disk. Each test works in its own temporary folder, which Dispose removes. WritePage builds a
 * page with a chosen number of text lines and returns its file URI. The capture tests then check
 * the image files by name, count and pixel size. The rename test checks the paths rename returns
 * for taken and free names.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using Xunit;

namespace Common.Tests
{
    public class CaptureTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets a fresh, uniquely named
        /// folder.
        /// </summary>
        private readonly string msDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        /// <summary>
        /// riLines 줄의 결과지 페이지를 쓰고 그 주소를 돌려준다.
        /// </summary>
        private string WritePage(int riLines)
        {
            StringBuilder sb = new StringBuilder("<html><body>\n");
            for (int i = 0; i < riLines; i++)
            {
                // Each line is numbered with four digits and ends with a new Guid, so no two lines
                // of a page are equal.
                sb.AppendLine("<p>" + i.ToString("D4") + " WBC 6.2 RBC 4.51 HGB 13.8 HCT 41.2 MCV 91.3 PLT 245 &amp; " + Guid.NewGuid() + "</p>");
            }
            string ssPath = Path.Combine(msDir, "page" + riLines + ".html");
            File.WriteAllText(ssPath, sb.Append("</body></html>").ToString());
            return new Uri(ssPath).AbsoluteUri;
        }

        public void Dispose()
        {
            Directory.Delete(msDir, true);
        }

        [Fact]
        public void PageIsCutIntoImages()
        {
            string ssUrl = WritePage(300);
            string ssName = Path.Combine(msDir, "report");
            bool bFail = false;

            // The uncut capture (count 0) writes a single reportwhole.png that the parts are
            // measured against.
            CommonFunctions.Capture(ssUrl, ssName + "whole", "_", ref bFail, 0, "png");
            CommonFunctions.Capture(ssUrl, ssName, "_", ref bFail, 3, "jpg", true);

            Assert.False(bFail);
            using (Image whole = Image.FromFile(ssName + "whole.png"))
            {
                for (int i = 1; i <= 3; i++)
                {
                    using (Image part = Image.FromFile(ssName + "_0" + i + ".jpg"))
                    {
                        Assert.Equal(whole.Width, part.Width);
                        // Integer division: a whole image 5400 pixels high is expected to give
                        // three parts 1800 high each.
                        Assert.Equal(whole.Height / 3, part.Height);
                    }
                }
            }
            // reportwhole.png plus report_01 to report_03.jpg; an extra part or a leftover file
            // would change this count.
            Assert.Equal(4, Directory.GetFiles(msDir, "report*").Length);
        }

        [Fact]
        public void SmallImageSetsFail()
        {
            bool bFail = false;

            // A one-line page is expected to set bFail, yet the jpg is still written under the
            // plain name with no sequence.
            CommonFunctions.Capture(WritePage(1), Path.Combine(msDir, "small"), "_", ref bFail, 0);

            Assert.True(bFail);
            Assert.True(File.Exists(Path.Combine(msDir, "small.jpg")));
        }

        [Fact]
        public void FormIsInFileName()
        {
            string ssName = Path.Combine(msDir, "form");

            CommonFunctions.Capture(WritePage(80), ssName, "_", "A4", "png", true);

            // The expected name is the prefix, the sequence _01 and the suffix _B5.
            Assert.True(File.Exists(ssName + "_01_B5.png"));
        }

        [Fact]
        public void ExistingFileIsRenamed()
        {
            string ssName = Path.Combine(msDir, "a.jpg");
            string ssSeq = Path.Combine(msDir, "b_01.jpg");
            File.WriteAllText(ssName, "");
            File.WriteAllText(ssSeq, "");

            // a.jpg exists, so rename returns a(복사본).jpg; with the arguments 1 and 2, the taken
            // b_01.jpg gives b_02.jpg; with an empty first name, the second path comes back as is.
            Assert.Equal(Path.Combine(msDir, "a(복사본).jpg"), CommonFunctions.rename(ssName, ssName, "jpg"));
            Assert.Equal(Path.Combine(msDir, "b_02.jpg"), CommonFunctions.rename(ssSeq, ssSeq, "jpg", 1, 2));
            Assert.Equal(Path.Combine(msDir, "c.jpg"), CommonFunctions.rename("", Path.Combine(msDir, "c.jpg"), "jpg"));

            // Capturing to prefix a must leave the existing empty a.jpg untouched and write
            // a(복사본).jpg beside it.
            CommonFunctions.Capture(WritePage(1), Path.Combine(msDir, "a"), "_", "A4");
            Assert.Equal("", File.ReadAllText(ssName));
            Assert.True(File.Exists(Path.Combine(msDir, "a(복사본).jpg")));
        }
    }
}
