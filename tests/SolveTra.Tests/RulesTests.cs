/*
 * Checks the small helper rules one at a time, with no exam server involved. They cover RSA
 * encryption of text longer than one key block, rejection of bad PEM input, PDF page-size
 * arithmetic, time formatting, file hashing, tracking of the server clock and which key
 * combinations the keyboard hook swallows. Decrypt is public because StartTests uses it to read
 * the encrypted questionnaire parameter.
 */
using SolveTra.Common;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SolveTra.Tests
{
    /// <summary>
    /// The rules the added helper classes carry.
    /// </summary>
    public class RulesTests
    {
        /// <summary>
        /// Read once per test run; this public key pairs with data/privatekey.xml, which Decrypt
        /// loads.
        /// </summary>
        static readonly string PublicKey = File.ReadAllText(Path.Combine(Harness.Dir, "data", "publickey.pem"));

        /// <summary>
        /// Reverses BL.RSAEncrypt by cutting the cipher bytes into key-sized blocks and decrypting
        /// each with PKCS#1 v1.5 padding (false means no OAEP). It joins the plain pieces before
        /// decoding, so a UTF-8 character whose bytes cross a block border still decodes.
        /// </summary>
        public static string Decrypt(string base64)
        {
            using (var rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(File.ReadAllText(Path.Combine(Harness.Dir, "data", "privatekey.xml")));
                byte[] all = Convert.FromBase64String(base64);
                // Each RSA cipher block is exactly the key length in bytes; the test below expects
                // 128, which is a 1024-bit key.
                int block = rsa.KeySize / 8;
                var plain = new MemoryStream();
                for (int i = 0; i < all.Length; i += block)
                {
                    plain.writeAll(rsa.Decrypt(all.sub(i, block), false));
                }
                return Encoding.UTF8.GetString(plain.ToArray());
            }
        }

        [Fact]
        public void RsaEncryptOfTextLongerThanOneBlockDecryptsWithThePrivateKey()
        {
            // Each repeat is 15 UTF-8 bytes (two 3-byte characters, eight digits and a semicolon),
            // so 300 bytes in all. PKCS#1 v1.5 carries at most 117 bytes in a 128-byte block, so
            // the text needs three blocks.
            string text = string.Concat(Enumerable.Repeat("学生20260001;", 20));
            string cipher = BL.RSAEncrypt(PublicKey, text);
            Assert.Equal(3 * 128, Convert.FromBase64String(cipher).Length);
            Assert.Equal(text, Decrypt(cipher));
        }

        [Fact]
        public void MalformedPemIsRejected()
        {
            Assert.ThrowsAny<Exception>(() => BL.RSAEncrypt("-----BEGIN PUBLIC KEY-----\nnot base64!\n-----END PUBLIC KEY-----", "x"));
            // Cutting a piece out of the base64 body leaves a truncated key structure, which
            // parsing must refuse.
            string cut = PublicKey.Replace("IDAQAB", "");
            Assert.ThrowsAny<Exception>(() => RSA_PEM.FromPEM(cut));
            // A PEM with the right body but a different label must also be refused.
            Assert.ThrowsAny<Exception>(() => RSA_PEM.FromPEM(PublicKey.Replace("PUBLIC KEY", "CERTIFICATE")));
        }

        [Fact]
        public void PdfSizeIsPageWidthByTheHeightsAddedUpInPixels()
        {
            // Page 2 has its own 540x144 box. Page 3 has none and inherits the 612x792 box from
            // its /Pages parent.
            string pdf = "%PDF-1.4\n1 0 obj << /Type /Pages /Kids [2 0 R 3 0 R] /Count 2 /MediaBox [0 0 612 792] >> endobj\n" +
                "2 0 obj << /Type /Page /Parent 1 0 R /MediaBox [0 0 540 144] >> endobj\n" +
                "3 0 obj << /Type /Page /Parent 1 0 R >> endobj\n%%EOF";
            // Points become pixels at 96/72. Width 612 becomes 816, the wider of the two pages.
            // Heights 144 and 792 become 192 and 1056, and these are added up.
            Assert.Equal(new Size(816, 192 + 1056), PDFHelper.GetPDFSize(Encoding.ASCII.GetBytes(pdf)));
            Assert.ThrowsAny<Exception>(() => PDFHelper.GetPDFSize(Encoding.ASCII.GetBytes("no pdf")));
        }

        [Fact]
        public void FormatSecondsGivesHoursMinutesSeconds()
        {
            // 3723 s is 1 h (3600) + 2 min (120) + 3 s, and each part is zero-padded to two
            // digits.
            Assert.Equal("01:02:03", AppConfig.FormatSeconds(3723));
            Assert.Equal("00:00:00", AppConfig.FormatSeconds(0));
        }

        [Fact]
        public void Md5OfAFileIsLowerCaseHex()
        {
            string file = Path.Combine(Harness.NewDir(), "abc.txt");
            File.WriteAllText(file, "abc");
            // The MD5 of the three bytes "abc", as 32 lowercase hex digits with no separators.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", AppConfig.GetMD5HashFromFile(file));
        }

        [Fact]
        public void ServerTimeMovesWithElapsedTimeNotWithTheLocalClock()
        {
            // The anchor lies far from the local clock, so a reading taken from the local clock
            // would fall far outside the expected range.
            var serverNow = new DateTime(2001, 5, 16, 8, 30, 0);
            AppConfig.SetServerTime(serverNow);
            Thread.Sleep(300);
            TimeSpan moved = AppConfig.GetNowServerTime() - serverNow;
            // The lower bound allows for sleep granularity and the upper bound for a slow machine;
            // only elapsed time since SetServerTime may move the value.
            Assert.InRange(moved.TotalMilliseconds, 280, 5000);
        }

        /// <summary>
        /// Windows keys are always swallowed. Tab needs Alt, Escape needs Alt or Ctrl, and F4 needs
        /// Alt. A plain letter is never swallowed, even with both modifiers held.
        /// </summary>
        [Theory]
        [InlineData(Keys.LWin, false, false, true)]
        [InlineData(Keys.RWin, false, false, true)]
        [InlineData(Keys.Tab, true, false, true)]
        [InlineData(Keys.Tab, false, false, false)]
        [InlineData(Keys.Escape, true, false, true)]
        [InlineData(Keys.Escape, false, true, true)]
        [InlineData(Keys.Escape, false, false, false)]
        [InlineData(Keys.F4, true, false, true)]
        [InlineData(Keys.F4, false, false, false)]
        [InlineData(Keys.A, true, true, false)]
        public void HookSwallowsOnlyTheKeysThatLeaveTheWindow(Keys key, bool alt, bool ctrl, bool swallowed)
        {
            Assert.Equal(swallowed, Hook.IsBlockedKey(key, alt, ctrl));
        }
    }
}
