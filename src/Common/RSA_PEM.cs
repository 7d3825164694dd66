using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

namespace SolveTra.Common
{
    /// <summary>
    /// PEM格式公钥转RSA
    /// </summary>
    public class RSA_PEM
    {
        /// <summary>
        /// 由 -----BEGIN PUBLIC KEY----- 格式（X.509 SubjectPublicKeyInfo）的公钥创建RSA
        /// </summary>
        public static RSACryptoServiceProvider FromPEM(string pem)
        {
            string base64 = Regex.Replace(pem ?? "", @"-----(BEGIN|END) PUBLIC KEY-----|\s", "");
            byte[] der = RSA_Unit.Base64DecodeBytes(base64);
            if (pem == null || !pem.Contains("-----BEGIN PUBLIC KEY-----") || der == null || der.Length == 0)
            {
                throw new FormatException("公钥格式错误");
            }
            try
            {
                using (MemoryStream ms = new MemoryStream(der))
                using (BinaryReader reader = new BinaryReader(ms))
                {
                    // SubjectPublicKeyInfo ::= SEQUENCE { SEQUENCE { OID rsaEncryption, NULL }, BIT STRING }
                    ReadTag(reader, 0x30);
                    int algorithmLength = ReadTag(reader, 0x30);
                    byte[] algorithm = reader.ReadBytes(algorithmLength);
                    byte[] rsaOid = { 0x06, 0x09, 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 0x01, 0x01, 0x01 };
                    if (!algorithm.Take(rsaOid.Length).SequenceEqual(rsaOid))
                    {
                        throw new FormatException("不是RSA公钥");
                    }
                    ReadTag(reader, 0x03);
                    reader.ReadByte();//未使用的位数
                    // RSAPublicKey ::= SEQUENCE { INTEGER modulus, INTEGER publicExponent }
                    ReadTag(reader, 0x30);
                    RSAParameters param = new RSAParameters
                    {
                        Modulus = ReadInteger(reader),
                        Exponent = ReadInteger(reader)
                    };
                    RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
                    rsa.ImportParameters(param);
                    return rsa;
                }
            }
            catch (EndOfStreamException)
            {
                throw new FormatException("公钥格式错误");
            }
        }

        /// <summary>
        /// 读取DER标签，返回内容长度
        /// </summary>
        private static int ReadTag(BinaryReader reader, byte tag)
        {
            if (reader.ReadByte() != tag)
            {
                throw new FormatException("公钥格式错误");
            }
            int length = reader.ReadByte();
            if (length > 0x80)
            {
                int count = length - 0x80;
                length = 0;
                for (int i = 0; i < count; i++)
                {
                    length = (length << 8) | reader.ReadByte();
                }
            }
            if (length > reader.BaseStream.Length - reader.BaseStream.Position)
            {
                throw new FormatException("公钥格式错误");
            }
            return length;
        }

        private static byte[] ReadInteger(BinaryReader reader)
        {
            byte[] value = reader.ReadBytes(ReadTag(reader, 0x02));
            //去掉符号位补的0
            int skip = 0;
            while (skip < value.Length - 1 && value[skip] == 0)
            {
                skip++;
            }
            return value.sub(skip, value.Length - skip);
        }
    }
}
