// 替身：ReportViewer 的 Microsoft.Reporting.WinForms（报表渲染器，此处不重建）。
// Render 用 System.Drawing 画一页 EMF：各参数的文字，以及 ImagePath 指向的图片。
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>
    /// 创建渲染输出流的回调
    /// </summary>
    public delegate Stream CreateStreamCallback(string name, string extension, Encoding encoding, string mimeType, bool willSeek);

    /// <summary>
    /// 报表参数
    /// </summary>
    public class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public string Value { get; private set; }
    }

    /// <summary>
    /// 渲染警告
    /// </summary>
    public class Warning
    {
    }

    /// <summary>
    /// 本地报表
    /// </summary>
    public class LocalReport : IDisposable
    {
        private List<ReportParameter> _parameters = new List<ReportParameter>();

        public string ReportPath { get; set; }

        public bool EnableExternalImages { get; set; }

        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            // Any names are accepted here; the real LocalReport throws for a parameter not defined
            // in the report.
            _parameters = parameters.ToList();
        }

        public void Refresh()
        {
        }

        /// <summary>
        /// 渲染一页 A4 EMF 到回调给出的流
        /// </summary>
        public void Render(string format, string deviceInfo, CreateStreamCallback createStream, out Warning[] warnings)
        {
            // format, deviceInfo and ReportPath are ignored and warnings is always empty, unlike
            // ReportViewer, which renders the report definition in the requested format.
            warnings = new Warning[0];
            var stream = createStream("TestingReport", "emf", Encoding.UTF8, "image/emf", true);
            using (var reference = new Bitmap(1, 1))
            using (var refGraphics = Graphics.FromImage(reference))
            {
                var hdc = refGraphics.GetHdc();
                var page = new RectangleF(0, 0, 210, 297);
                using (var metafile = new Metafile(stream, hdc, page, MetafileFrameUnit.Millimeter, EmfType.EmfPlusDual))
                using (var g = Graphics.FromImage(metafile))
                using (var font = new Font("Arial", 4, GraphicsUnit.Millimeter))
                {
                    g.PageUnit = GraphicsUnit.Millimeter;
                    float y = 10;
                    foreach (var p in _parameters.Where(x => x.Name != "ImagePath"))
                    {
                        g.DrawString(p.Value ?? "", font, Brushes.Black, 10, y);
                        y += 8;
                    }
                    var image = _parameters.FirstOrDefault(x => x.Name == "ImagePath");
                    var path = image == null ? null : new Uri(image.Value).LocalPath;
                    if (EnableExternalImages && File.Exists(path))
                    {
                        using (var picture = Image.FromFile(path))
                        {
                            g.DrawImage(picture, 10, y + 5, 190, 190);
                        }
                    }
                }
                refGraphics.ReleaseHdc(hdc);
            }
        }

        public void Dispose()
        {
        }
    }
}
