using System;
using System.IO;
using iEdge4._0.util;
using iEdge4.util;
using Xunit;

namespace iEdge4.Tests
{
    public class UtilTests
    {
        /// <summary>EUI + 1 (btnAddOne): the carry crosses digits and the EUI keeps its width.</summary>
        [Fact]
        public void EuiPlusOneCarriesAcrossDigits()
        {
            string text = "0012FFFFFFFFFFFF";
            decimal hex = HexDecConvert.HexaToDecimal(text) + 1;
            Assert.Equal("0013000000000000", HexDecConvert.DecimalToHex(hex, false).PadLeft(text.Length, '0'));
            Assert.Equal("1a", HexDecConvert.DecimalToHex(HexDecConvert.HexaToDecimal("0x19") + 1, true));
            Assert.Throws<FormatException>(() => HexDecConvert.HexaToDecimal("12G4"));
        }

        /// <summary>
        /// The start-up download deletes the cache folder itself, so the folder made again for the
        /// downloads carries today's creation date.
        /// </summary>
        [Fact]
        public void DeleteDirRemovesTheFolderAndCreateParentDirMakesItAgain()
        {
            string root = Path.Combine(Path.GetTempPath(), "fh" + Guid.NewGuid().ToString("N")) + "/";
            string file = root + "sub/drv.bin";
            FileHelper.CreateParentDir(file);
            File.WriteAllText(file, "x");
            Assert.True(FileHelper.Exists(file));

            FileHelper.DeleteDir(root, true);
            Assert.False(Directory.Exists(root));
            FileHelper.DeleteDir(root, true);

            FileHelper.CreateParentDir(file);
            Assert.True(Directory.Exists(root + "sub"));
            FileHelper.DeleteFile(file);
            FileHelper.DeleteFile(file);
            Assert.False(FileHelper.Exists(file));
            FileHelper.DeleteDir(root, true);
        }
    }
}
