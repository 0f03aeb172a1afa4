/*
 * Checks the small CommonFunctions helpers with fixed inputs: date and time formatting,
 * fixed-width padding, the numeric check, the local IP and a Korean debug line. The assembly
 * attribute runs every test class one after another, so tests that change static fields like
 * ConfigInfo and DS_StatusBar never overlap.
 */
using System;
using System.Net;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Common.Tests
{
    public class FunctionTests
    {
        [Fact]
        public void DateAndTimeStringsAreFormatted()
        {
            Assert.Equal("2024-09-12", CommonFunctions.FormatStringToDate("20240912"));
            Assert.Equal("09:30:05", CommonFunctions.FormatStringToTime("093005"));
            Assert.Equal("", CommonFunctions.FormatStringToDate(""));
            Assert.Equal("", CommonFunctions.FormatStringToTime(""));
        }

        [Fact]
        public void FixedWidthCountsHangulAsTwo()
        {
            // A Hangul character counts as two columns, so "가a" is 3 wide and two spaces bring it
            // to 5.
            Assert.Equal("가a  ", CommonFunctions.MakeSpaceLen("가a", 5));
            Assert.Equal("  가a", CommonFunctions.MakeSpaceLenL("가a", 5));
            // "가나다" is 6 wide; adding 다 would pass 5, so it is dropped and one space fills the
            // last column.
            Assert.Equal("가나 ", CommonFunctions.MakeSpaceLen("가나다", 5));
            // Text that is too long keeps its left part, even with left padding.
            Assert.Equal("abc", CommonFunctions.MakeSpaceLenL("abcdef", 3));
        }

        [Fact]
        public void NumericCheck()
        {
            Assert.True(CommonFunctions.IsNumeric("$12"));
            // "$12" and "true" both count as numeric; null does not.
            Assert.True(CommonFunctions.IsNumeric("true"));
            Assert.True(CommonFunctions.IsNumeric(12));
            Assert.False(CommonFunctions.IsNumeric("abc"));
            Assert.False(CommonFunctions.IsNumeric(null));
        }

        [Fact]
        public void LocalIpIsAnAddress()
        {
            IPAddress ip;
            Assert.True(IPAddress.TryParse(CommonFunctions.getIp(), out ip));
        }

        [Fact]
        public void DebugStringWritesKorean()
        {
            // Passes as long as logging the Korean text throws nothing.
            Log.DebugString("배치 오류: 결과지 캡처 실패");
        }
    }
}
