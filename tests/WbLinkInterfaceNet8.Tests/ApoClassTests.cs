using System;
using System.IO;
using System.Linq;
using System.Text;
using ApoUtilities;
using Xunit;

namespace WbLinkInterfaceNet8.Tests
{
    /// <summary>
    /// The text-to-DBF conversion copies a .gen template (an empty dBASE III table) and calls
    /// ImportToDBF(21 for quoted text, 22 for SDF, text, copy).
    /// </summary>
    public class ApoClassTests
    {
        private const string LongName = "Martin-Van den Bossche & Fils SPRL";

        [Theory]
        [InlineData(21)]
        [InlineData(22)]
        public void AppendsTheTextRecordsToTheTemplateCopy(int mode)
        {
            string dir = Path.Combine(Path.GetTempPath(), "apo" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string gen = Path.Combine(dir, "CPTACT.gen"), tmp = Path.Combine(dir, "CPTACT01.tmp"), txt = Path.Combine(dir, "CPTACT01.txt");
                File.WriteAllBytes(gen, Template(("CODE", 'C', 10, 0), ("NAME", 'C', 30, 0), ("AMOUNT", 'N', 8, 2)));
                File.Copy(gen, tmp);
                File.WriteAllText(txt, mode == 21
                    ? "\"C001\",\"Dupont, Jean\",12.5\r\n\r\n\"C002\",\"" + LongName + "\",3\r\n"
                    : "C001".PadRight(10) + "Dupont, Jean".PadRight(30) + "12.5".PadLeft(8) + "\r\n\r\n"
                      + "C002".PadRight(10) + LongName.Substring(0, 30) + "3".PadLeft(8) + "\r\n");

                var apo = new ApoClass();
                apo.ImportToDBF(mode, txt, tmp);
                apo.ImportToDBF(mode, txt, tmp);

                byte[] dbf = File.ReadAllBytes(tmp);
                int headerLength = BitConverter.ToUInt16(dbf, 8), recordLength = BitConverter.ToUInt16(dbf, 10);
                Assert.Equal(4, BitConverter.ToInt32(dbf, 4));
                Assert.Equal(49, recordLength);
                Assert.Equal(headerLength + 4 * recordLength + 1, dbf.Length);
                Assert.Equal(0x1A, dbf.Last());
                string[] records = Enumerable.Range(0, 4)
                    .Select(i => Encoding.ASCII.GetString(dbf, headerLength + i * recordLength, recordLength)).ToArray();
                string first = " " + "C001".PadRight(10) + "Dupont, Jean".PadRight(30) + "    12.5";
                string second = " " + "C002".PadRight(10) + LongName.Substring(0, 30) + "       3";
                Assert.Equal(new[] { first, second, first, second }, records);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        // An empty dBASE III table: header, field descriptors, 0x0D, end-of-file marker
        private static byte[] Template(params (string Name, char Type, int Length, int Decimals)[] fields)
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write((byte)3);
            w.Write(new byte[] { 124, 1, 1 });
            w.Write(0);
            w.Write((ushort)(32 + 32 * fields.Length + 1));
            w.Write((ushort)(1 + fields.Sum(f => f.Length)));
            w.Write(new byte[20]);
            foreach (var f in fields)
            {
                w.Write(Encoding.ASCII.GetBytes(f.Name.PadRight(11, '\0')));
                w.Write((byte)f.Type);
                w.Write(new byte[4]);
                w.Write((byte)f.Length);
                w.Write((byte)f.Decimals);
                w.Write(new byte[14]);
            }
            w.Write((byte)0x0D);
            w.Write((byte)0x1A);
            return ms.ToArray();
        }
    }
}
