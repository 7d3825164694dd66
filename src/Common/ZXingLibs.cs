using System.Drawing;
using ZXing;
using ZXing.QrCode;

namespace SolveTra.Common
{
    /// <summary>
    /// 二维码
    /// </summary>
    public class ZXingLibs
    {
        /// <summary>
        /// 生成二维码图片（UTF-8，支持中文）
        /// </summary>
        public static Bitmap GetQRCode(string text, int width, int height)
        {
            BarcodeWriter writer = new BarcodeWriter
            {
                Format = BarcodeFormat.QR_CODE,
                Options = new QrCodeEncodingOptions
                {
                    CharacterSet = "UTF-8",
                    Width = width,
                    Height = height,
                    Margin = 1
                }
            };
            return writer.Write(text);
        }
    }
}
