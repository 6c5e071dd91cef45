namespace IXVEVAN.Models.ViewModels
{
    /// <summary>
    /// One grid row: a record number, date and time as text, and one text column per channel, Ch1
    /// to Ch24. These match ChannelModel.ChannelId values 1 to 24, so channel n goes to property
    /// Chn. ChannelModel.StrDate and StrTime give text in the yyyy-MM-dd and HH:mm:ss shapes.
    /// </summary>
    public class ChannelDataViewModel
    {
        public ChannelDataViewModel()
        {
            // Every channel starts as the empty string, so a channel with no reading shows blank
            // instead of null.
            Ch1 = "";
            Ch2 = "";
            Ch3 = "";
            Ch4 = "";
            Ch5 = "";
            Ch6 = "";
            Ch7 = "";
            Ch8 = "";
            Ch9 = "";
            Ch10 = "";
            Ch11 = "";
            Ch12 = "";
            Ch13 = "";
            Ch14 = "";
            Ch15 = "";

            // Ch16 to Ch24 follow the same rule, so a device with fewer channels leaves the rest
            // blank.
            Ch16 = "";
            Ch17 = "";
            Ch18 = "";
            Ch19 = "";
            Ch20 = "";
            Ch21 = "";
            Ch22 = "";
            Ch23 = "";
            Ch24 = "";
        }

        /// <summary>
        /// 编号
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// 日期
        /// </summary>
        public string Date { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public string Time { get; set; }

        /// <summary>
        /// 第1通道数据
        /// </summary>
        public string Ch1 { get; set; }

        /// <summary>
        /// 第2通道数据
        /// </summary>
        public string Ch2 { get; set; }

        /// <summary>
        /// 第3通道数据
        /// </summary>
        public string Ch3 { get; set; }

        /// <summary>
        /// 第4通道数据
        /// </summary>
        public string Ch4 { get; set; }

        /// <summary>
        /// 第5通道数据
        /// </summary>
        public string Ch5 { get; set; }

        /// <summary>
        /// 第6通道数据
        /// </summary>
        public string Ch6 { get; set; }

        /// <summary>
        /// 第7通道数据
        /// </summary>
        public string Ch7 { get; set; }

        /// <summary>
        /// 第8通道数据
        /// </summary>
        public string Ch8 { get; set; }

        /// <summary>
        /// 第9通道数据
        /// </summary>
        public string Ch9 { get; set; }

        /// <summary>
        /// 第10通道数据
        /// </summary>
        public string Ch10 { get; set; }

        /// <summary>
        /// 第11通道数据
        /// </summary>
        public string Ch11 { get; set; }

        /// <summary>
        /// 第12通道数据
        /// </summary>
        public string Ch12 { get; set; }

        /// <summary>
        /// 第13通道数据
        /// </summary>
        public string Ch13 { get; set; }

        /// <summary>
        /// 第14通道数据
        /// </summary>
        public string Ch14 { get; set; }

        /// <summary>
        /// 第15通道数据
        /// </summary>
        public string Ch15 { get; set; }

        /// <summary>
        /// 第16通道数据
        /// </summary>
        public string Ch16 { get; set; }
        /// <summary>
        /// 第17通道数据
        /// </summary>
        public string Ch17 { get; set; }

        /// <summary>
        /// 第18通道数据
        /// </summary>
        public string Ch18 { get; set; }

        /// <summary>
        /// 第19通道数据
        /// </summary>
        public string Ch19 { get; set; }

        /// <summary>
        /// 第20通道数据
        /// </summary>
        public string Ch20 { get; set; }

        /// <summary>
        /// 第21通道数据
        /// </summary>
        public string Ch21 { get; set; }

        /// <summary>
        /// 第22通道数据
        /// </summary>
        public string Ch22 { get; set; }

        /// <summary>
        /// 第23通道数据
        /// </summary>
        public string Ch23 { get; set; }
        /// <summary>
        /// 第24通道数据
        /// </summary>
        public string Ch24 { get; set; }
    }
}
