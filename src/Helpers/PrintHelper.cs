/*
 * Prints a test report from a local RDLC template to a named printer. Print runs the steps in a
 * fixed order. It first disposes the previous report and page streams, then RefreshReport loads
 * the template and fills localised labels, the test date and the curve image path. ReportRender
 * then renders each page as EMF into a MemoryStream collected through CreateStream, and
 * ReportPrint sends those pages to the printer. The print document calls pd_PrintPage once per
 * page, using m_currentPageIndex to walk StreamList. OnPrintComplete is raised only after the last
 * page. If there are no pages, no printer name or an invalid printer, printing stops without
 * raising it.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Reporting.WinForms;
using System.Windows;
using IXVEVAN.MultiLang;

namespace IXVEVAN.Helpers
{
    public class PrintHelper : IDisposable
    {
        /// <summary>
        /// 测试日期
        /// </summary>
        public string TestDate { get; set; }
        /// <summary>
        /// 曲线截屏图片路径
        /// </summary>
        public string CurveImage { get; set; }
        /// <summary>
        /// 打印机名称
        /// </summary>
        public string Printer { get; set; }
        /// <summary>
        /// 记录报表数据
        /// </summary>
        private LocalReport Report { get; set; }
        /// <summary>
        /// 记录报表流
        /// </summary>
        private IList<Stream> StreamList { get; set; }
        /// <summary>
        /// 打印完成事件
        /// </summary>
        public event Action<PrintCompleteEventArgs> OnPrintComplete;
        /// <summary>
        /// 刷新报表
        /// </summary>
        private void RefreshReport()
        {
            //1.加载报表模板
            var report = new LocalReport();
            // The template is looked up under ReportForms beside the directory UtilHelper reports,
            // and the parameter names below must match those the template declares.
            report.ReportPath = Path.Combine(UtilHelper.GetCurrentDirectory(), @"ReportForms\TestingReport.rdlc");
            // External images must be enabled for the report to load the curve image from a file
            // URI.
            report.EnableExternalImages = true;  //启用外部图片
            //2.设置参数
            var title = MultiLangGloble.GetString("TestingReport_Params_Title");
            var strProductType = MultiLangGloble.GetString("TestingReport_Params_StrProductType");
            var strProductNumber = MultiLangGloble.GetString("TestingReport_Params_StrProductNumber");
            var strManufacturer = MultiLangGloble.GetString("TestingReport_Params_StrManufacturer");
            var strHumidity = MultiLangGloble.GetString("TestingReport_Params_StrHumidity");
            var strTester = MultiLangGloble.GetString("TestingReport_Params_StrTester");
            var strTestDate=MultiLangGloble.GetString("TestingReport_Params_StrTestDate");
            var imagePath = "file:///" + CurveImage;
      
            var reportParameters = new List<ReportParameter>()
            {
                new ReportParameter("Title", title),
                  new ReportParameter("StrProductType", strProductType),
                   new ReportParameter("StrManufacturer", strManufacturer),
                  new ReportParameter("StrProductNumber", strProductNumber),
                   new ReportParameter("StrHumidity", strHumidity),
                  new ReportParameter("StrTester", strTester),
                 new ReportParameter("StrTestDate",strTestDate),
                new ReportParameter("TestDate", TestDate),
                new ReportParameter("ImagePath", imagePath),
            };
            //3.刷新报表参数
            report.SetParameters(reportParameters);
            report.Refresh(); //刷新报表
            // Report is kept so ReportRender can render it and Dispose can release it later.
            Report = report;
        }
        /// <summary>
        /// 报表转流
        /// </summary>
        private void ReportRender()
        {
            //设置打印页边距
            string pagerSettings = GetPagerSettings();
            // The list must exist before Render, because Render calls CreateStream once per page
            // and each new stream is added here.
            StreamList = new List<Stream>();
            Warning[] warnings;
            //Render生成流
            Report.Render("Image", pagerSettings, CreateStream, out warnings);
            foreach (Stream stream in StreamList)
            {
                // Rendering leaves each stream positioned at its end, so positions are reset to 0.
                // Otherwise the Metafile in pd_PrintPage would read nothing.
                stream.Position = 0;
            }
        }
        /// <summary>
        /// 创建流
        /// </summary>
        /// <param name="name"></param>
        /// <param name="fileNameExtension"></param>
        /// <param name="encoding"></param>
        /// <param name="mimeType"></param>
        /// <param name="willSeek"></param>
        /// <returns></returns>
        private Stream CreateStream(string name, string fileNameExtension, Encoding encoding, string mimeType, bool willSeek)
        {
            //生成流
            Stream stream = new MemoryStream();
            StreamList.Add(stream);
            return stream;
        }
        /// <summary>
        /// 打印
        /// </summary>
        private void ReportPrint()
        {
            if (StreamList == null || !StreamList.Any())
            {
                return;
            }
            PrintDocument pd = new PrintDocument();
            if (string.IsNullOrEmpty(Printer))
            {
                return;
            }
            pd.PrinterSettings.PrinterName = Printer;
            // An unknown printer name makes IsValid false, and printing is silently abandoned.
            if (!pd.PrinterSettings.IsValid)
            {
                return;
            }
            pd.PrintPage += pd_PrintPage;
            // StandardPrintController prints without the status dialog that PrintDocument shows by
            // default.
            pd.PrintController = new StandardPrintController();
            pd.DefaultPageSettings.Landscape = false; //是否横向打印
            // The page index is reset before each print job, so pages are taken from the first
            // stream again.
            m_currentPageIndex = 0;
            pd.Print(); //打印
        }

        /// <summary>
        /// 当前页索引
        /// </summary>
        private int m_currentPageIndex;

        /// <summary>
        /// 打印单页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pd_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Each page stream holds one EMF page, which is scaled to the full page bounds rather
            // than the margin bounds.
            using (var metafile = new Metafile(StreamList[m_currentPageIndex]))
                e.Graphics.DrawImage(metafile, e.PageBounds);
            m_currentPageIndex++;
            // With 3 streams, the index goes 1, 2, 3 across the calls, and HasMorePages becomes
            // false after the third page.
            e.HasMorePages = m_currentPageIndex < StreamList.Count; //指示是否再多打印至少一页

            if (!e.HasMorePages)
            {
                OnPrintComplete?.Invoke(new PrintCompleteEventArgs {FileName = CurveImage});
            }
        }

        /// <summary>
        /// 获取打印参数
        /// </summary>
        /// <returns></returns>
        private string GetPagerSettings()
        {
            string pagerSettings =
                @"<DeviceInfo>  <OutputFormat>EMF</OutputFormat>  <PageWidth>{0}</PageWidth>  <PageHeight>{1}</PageHeight>  <MarginTop>{2}</MarginTop>  <MarginLeft>{3}</MarginLeft>  <MarginRight>{4}</MarginRight>  <MarginBottom>{5}</MarginBottom></DeviceInfo>";

            string pageWidth = "21cm";  //纸张宽度（A4纵向）
            string pageHeight = "29.7cm";  //纸张高度（A4纵向）
            string marginTop = "1cm";  //文本距离页面上边缘距离
            string marginBottom = "1cm"; //文本距离页面下边缘距离
            string marginLeft = "1cm"; //文本距离页面左边缘距离
            string marginRight = "0cm"; //文本距离页面右边缘距离
            // The placeholders are filled in the order width, height, top, left, right, bottom,
            // which matches {0} to {5} in the template. The result is an A4 portrait page with 1
            // cm margins except a 0 cm right margin.
            pagerSettings = string.Format(pagerSettings, pageWidth, pageHeight, marginTop, marginLeft, marginRight,
               marginBottom);
            return pagerSettings;
        }

        /// <summary>
        /// 处理打印逻辑
        /// </summary>
        public void Print()
        {
            // 先释放上次打印的报表和流
            Dispose();
            RefreshReport();
            ReportRender();
            ReportPrint();
        }

        /// <summary>
        /// 回收资源
        /// </summary>
        public void Dispose()
        {
            if (StreamList != null)
            {
                foreach (Stream stream in StreamList)
                {
                    // The page streams are MemoryStreams, so closing them releases their buffers.
                    stream.Close();
                }
            }
            StreamList = null;
            Report?.Dispose();
        }
    }

    /// <summary>
    /// 完成打印事件参数
    /// </summary>
    public class PrintCompleteEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// 曲线图片路径
        /// </summary>
        public string FileName { get; set; }
    }
}
