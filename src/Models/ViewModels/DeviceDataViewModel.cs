namespace IXVEVAN.Models.ViewModels
{
    /// <summary>
    /// 设备数据行（曲线、历史数据）
    /// </summary>
    public class DeviceDataViewModel
    {
        /// <summary>
        /// 编号
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// 编号文本
        /// </summary>
        public string SNum { get; set; }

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
        public decimal Value1 { get; set; }

        /// <summary>
        /// 第2通道数据
        /// </summary>
        public decimal Value2 { get; set; }

        /// <summary>
        /// 第3通道数据
        /// </summary>
        public decimal Value3 { get; set; }

        /// <summary>
        /// 第4通道数据
        /// </summary>
        public decimal Value4 { get; set; }

        /// <summary>
        /// 第5通道数据
        /// </summary>
        public decimal Value5 { get; set; }

        /// <summary>
        /// 第6通道数据
        /// </summary>
        public decimal Value6 { get; set; }

        /// <summary>
        /// 第7通道数据
        /// </summary>
        public decimal Value7 { get; set; }

        /// <summary>
        /// 第8通道数据
        /// </summary>
        public decimal Value8 { get; set; }

        /// <summary>
        /// 第9通道数据
        /// </summary>
        public decimal Value9 { get; set; }

        /// <summary>
        /// 第10通道数据
        /// </summary>
        public decimal Value10 { get; set; }

        /// <summary>
        /// 第11通道数据
        /// </summary>
        public decimal Value11 { get; set; }

        /// <summary>
        /// 第12通道数据
        /// </summary>
        public decimal Value12 { get; set; }

        /// <summary>
        /// 第13通道数据
        /// </summary>
        public decimal Value13 { get; set; }

        /// <summary>
        /// 第14通道数据
        /// </summary>
        public decimal Value14 { get; set; }

        /// <summary>
        /// 第15通道数据
        /// </summary>
        public decimal Value15 { get; set; }

        /// <summary>
        /// 第16通道数据
        /// </summary>
        public decimal Value16 { get; set; }

        /// <summary>
        /// 第17通道数据
        /// </summary>
        public decimal Value17 { get; set; }

        /// <summary>
        /// 第18通道数据
        /// </summary>
        public decimal Value18 { get; set; }

        /// <summary>
        /// 第19通道数据
        /// </summary>
        public decimal Value19 { get; set; }

        /// <summary>
        /// 第20通道数据
        /// </summary>
        public decimal Value20 { get; set; }

        /// <summary>
        /// 第21通道数据
        /// </summary>
        public decimal Value21 { get; set; }

        /// <summary>
        /// 第22通道数据
        /// </summary>
        public decimal Value22 { get; set; }

        /// <summary>
        /// 第23通道数据
        /// </summary>
        public decimal Value23 { get; set; }

        /// <summary>
        /// 第24通道数据
        /// </summary>
        public decimal Value24 { get; set; }

        /// <summary>
        /// 第25通道数据
        /// </summary>
        public decimal Value25 { get; set; }

        /// <summary>
        /// 第26通道数据
        /// </summary>
        public decimal Value26 { get; set; }

        /// <summary>
        /// 第27通道数据
        /// </summary>
        public decimal Value27 { get; set; }

        /// <summary>
        /// 第28通道数据
        /// </summary>
        public decimal Value28 { get; set; }

        /// <summary>
        /// 第29通道数据
        /// </summary>
        public decimal Value29 { get; set; }

        /// <summary>
        /// 第30通道数据
        /// </summary>
        public decimal Value30 { get; set; }

        /// <summary>
        /// 第31通道数据
        /// </summary>
        public decimal Value31 { get; set; }

        /// <summary>
        /// 第32通道数据
        /// </summary>
        public decimal Value32 { get; set; }

        /// <summary>
        /// 第33通道数据
        /// </summary>
        public decimal Value33 { get; set; }

        /// <summary>
        /// 第34通道数据
        /// </summary>
        public decimal Value34 { get; set; }

        /// <summary>
        /// 第35通道数据
        /// </summary>
        public decimal Value35 { get; set; }

        /// <summary>
        /// 第36通道数据
        /// </summary>
        public decimal Value36 { get; set; }

        /// <summary>
        /// 第37通道数据
        /// </summary>
        public decimal Value37 { get; set; }

        /// <summary>
        /// 第38通道数据
        /// </summary>
        public decimal Value38 { get; set; }

        /// <summary>
        /// 第39通道数据
        /// </summary>
        public decimal Value39 { get; set; }

        /// <summary>
        /// 第40通道数据
        /// </summary>
        public decimal Value40 { get; set; }

        /// <summary>
        /// 第41通道数据
        /// </summary>
        public decimal Value41 { get; set; }

        /// <summary>
        /// 第42通道数据
        /// </summary>
        public decimal Value42 { get; set; }

        /// <summary>
        /// 第43通道数据
        /// </summary>
        public decimal Value43 { get; set; }

        /// <summary>
        /// 第44通道数据
        /// </summary>
        public decimal Value44 { get; set; }

        /// <summary>
        /// 第45通道数据
        /// </summary>
        public decimal Value45 { get; set; }

        /// <summary>
        /// 第46通道数据
        /// </summary>
        public decimal Value46 { get; set; }

        /// <summary>
        /// 第47通道数据
        /// </summary>
        public decimal Value47 { get; set; }

        /// <summary>
        /// 第48通道数据
        /// </summary>
        public decimal Value48 { get; set; }

        /// <summary>
        /// 第49通道数据
        /// </summary>
        public decimal Value49 { get; set; }

        /// <summary>
        /// 第50通道数据
        /// </summary>
        public decimal Value50 { get; set; }

        /// <summary>
        /// 第51通道数据
        /// </summary>
        public decimal Value51 { get; set; }

        /// <summary>
        /// 第52通道数据
        /// </summary>
        public decimal Value52 { get; set; }

        /// <summary>
        /// 第53通道数据
        /// </summary>
        public decimal Value53 { get; set; }

        /// <summary>
        /// 第54通道数据
        /// </summary>
        public decimal Value54 { get; set; }

        /// <summary>
        /// 第55通道数据
        /// </summary>
        public decimal Value55 { get; set; }

        /// <summary>
        /// 第56通道数据
        /// </summary>
        public decimal Value56 { get; set; }

        /// <summary>
        /// 第57通道数据
        /// </summary>
        public decimal Value57 { get; set; }

        /// <summary>
        /// 第58通道数据
        /// </summary>
        public decimal Value58 { get; set; }

        /// <summary>
        /// 第59通道数据
        /// </summary>
        public decimal Value59 { get; set; }

        /// <summary>
        /// 第60通道数据
        /// </summary>
        public decimal Value60 { get; set; }

        /// <summary>
        /// 第61通道数据
        /// </summary>
        public decimal Value61 { get; set; }

        /// <summary>
        /// 第62通道数据
        /// </summary>
        public decimal Value62 { get; set; }

        /// <summary>
        /// 第63通道数据
        /// </summary>
        public decimal Value63 { get; set; }

        /// <summary>
        /// 第64通道数据
        /// </summary>
        public decimal Value64 { get; set; }

        /// <summary>
        /// 第65通道数据
        /// </summary>
        public decimal Value65 { get; set; }

        /// <summary>
        /// 第66通道数据
        /// </summary>
        public decimal Value66 { get; set; }

        /// <summary>
        /// 第67通道数据
        /// </summary>
        public decimal Value67 { get; set; }

        /// <summary>
        /// 第68通道数据
        /// </summary>
        public decimal Value68 { get; set; }

        /// <summary>
        /// 第69通道数据
        /// </summary>
        public decimal Value69 { get; set; }

        /// <summary>
        /// 第70通道数据
        /// </summary>
        public decimal Value70 { get; set; }

        /// <summary>
        /// 第71通道数据
        /// </summary>
        public decimal Value71 { get; set; }

        /// <summary>
        /// 第72通道数据
        /// </summary>
        public decimal Value72 { get; set; }

        /// <summary>
        /// 第73通道数据
        /// </summary>
        public decimal Value73 { get; set; }

        /// <summary>
        /// 第74通道数据
        /// </summary>
        public decimal Value74 { get; set; }

        /// <summary>
        /// 第75通道数据
        /// </summary>
        public decimal Value75 { get; set; }

        /// <summary>
        /// 第76通道数据
        /// </summary>
        public decimal Value76 { get; set; }

        /// <summary>
        /// 第77通道数据
        /// </summary>
        public decimal Value77 { get; set; }

        /// <summary>
        /// 第78通道数据
        /// </summary>
        public decimal Value78 { get; set; }

        /// <summary>
        /// 第79通道数据
        /// </summary>
        public decimal Value79 { get; set; }

        /// <summary>
        /// 第80通道数据
        /// </summary>
        public decimal Value80 { get; set; }

        /// <summary>
        /// 第81通道数据
        /// </summary>
        public decimal Value81 { get; set; }

        /// <summary>
        /// 第82通道数据
        /// </summary>
        public decimal Value82 { get; set; }

        /// <summary>
        /// 第83通道数据
        /// </summary>
        public decimal Value83 { get; set; }

        /// <summary>
        /// 第84通道数据
        /// </summary>
        public decimal Value84 { get; set; }

        /// <summary>
        /// 第85通道数据
        /// </summary>
        public decimal Value85 { get; set; }

        /// <summary>
        /// 第86通道数据
        /// </summary>
        public decimal Value86 { get; set; }

        /// <summary>
        /// 第87通道数据
        /// </summary>
        public decimal Value87 { get; set; }

        /// <summary>
        /// 第88通道数据
        /// </summary>
        public decimal Value88 { get; set; }

        /// <summary>
        /// 第89通道数据
        /// </summary>
        public decimal Value89 { get; set; }

        /// <summary>
        /// 第90通道数据
        /// </summary>
        public decimal Value90 { get; set; }

        /// <summary>
        /// 第91通道数据
        /// </summary>
        public decimal Value91 { get; set; }

        /// <summary>
        /// 第92通道数据
        /// </summary>
        public decimal Value92 { get; set; }

        /// <summary>
        /// 第93通道数据
        /// </summary>
        public decimal Value93 { get; set; }

        /// <summary>
        /// 第94通道数据
        /// </summary>
        public decimal Value94 { get; set; }

        /// <summary>
        /// 第95通道数据
        /// </summary>
        public decimal Value95 { get; set; }

        /// <summary>
        /// 第96通道数据
        /// </summary>
        public decimal Value96 { get; set; }

        /// <summary>
        /// 第97通道数据
        /// </summary>
        public decimal Value97 { get; set; }

        /// <summary>
        /// 第98通道数据
        /// </summary>
        public decimal Value98 { get; set; }

        /// <summary>
        /// 第99通道数据
        /// </summary>
        public decimal Value99 { get; set; }

        /// <summary>
        /// 第100通道数据
        /// </summary>
        public decimal Value100 { get; set; }

        /// <summary>
        /// 第101通道数据
        /// </summary>
        public decimal Value101 { get; set; }

        /// <summary>
        /// 第102通道数据
        /// </summary>
        public decimal Value102 { get; set; }

        /// <summary>
        /// 第103通道数据
        /// </summary>
        public decimal Value103 { get; set; }

        /// <summary>
        /// 第104通道数据
        /// </summary>
        public decimal Value104 { get; set; }

        /// <summary>
        /// 第105通道数据
        /// </summary>
        public decimal Value105 { get; set; }

        /// <summary>
        /// 第106通道数据
        /// </summary>
        public decimal Value106 { get; set; }

        /// <summary>
        /// 第107通道数据
        /// </summary>
        public decimal Value107 { get; set; }

        /// <summary>
        /// 第108通道数据
        /// </summary>
        public decimal Value108 { get; set; }

        /// <summary>
        /// 第109通道数据
        /// </summary>
        public decimal Value109 { get; set; }

        /// <summary>
        /// 第110通道数据
        /// </summary>
        public decimal Value110 { get; set; }

        /// <summary>
        /// 第111通道数据
        /// </summary>
        public decimal Value111 { get; set; }

        /// <summary>
        /// 第112通道数据
        /// </summary>
        public decimal Value112 { get; set; }

        /// <summary>
        /// 第113通道数据
        /// </summary>
        public decimal Value113 { get; set; }

        /// <summary>
        /// 第114通道数据
        /// </summary>
        public decimal Value114 { get; set; }

        /// <summary>
        /// 第115通道数据
        /// </summary>
        public decimal Value115 { get; set; }

        /// <summary>
        /// 第116通道数据
        /// </summary>
        public decimal Value116 { get; set; }

        /// <summary>
        /// 第117通道数据
        /// </summary>
        public decimal Value117 { get; set; }

        /// <summary>
        /// 第118通道数据
        /// </summary>
        public decimal Value118 { get; set; }

        /// <summary>
        /// 第119通道数据
        /// </summary>
        public decimal Value119 { get; set; }

        /// <summary>
        /// 第120通道数据
        /// </summary>
        public decimal Value120 { get; set; }

        /// <summary>
        /// 第121通道数据
        /// </summary>
        public decimal Value121 { get; set; }

        /// <summary>
        /// 第122通道数据
        /// </summary>
        public decimal Value122 { get; set; }

        /// <summary>
        /// 第123通道数据
        /// </summary>
        public decimal Value123 { get; set; }

        /// <summary>
        /// 第124通道数据
        /// </summary>
        public decimal Value124 { get; set; }

        /// <summary>
        /// 第125通道数据
        /// </summary>
        public decimal Value125 { get; set; }

        /// <summary>
        /// 第126通道数据
        /// </summary>
        public decimal Value126 { get; set; }

        /// <summary>
        /// 第127通道数据
        /// </summary>
        public decimal Value127 { get; set; }

        /// <summary>
        /// 第128通道数据
        /// </summary>
        public decimal Value128 { get; set; }

        /// <summary>
        /// 复制
        /// </summary>
        public DeviceDataViewModel Clone()
        {
            return (DeviceDataViewModel)MemberwiseClone();
        }
    }
}
