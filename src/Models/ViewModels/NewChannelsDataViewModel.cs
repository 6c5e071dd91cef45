namespace IXVEVAN.Models.ViewModels
{
    /// <summary>
    /// 数据表格行（通道值为显示文本）
    /// </summary>
    public class NewChannelsDataViewModel
    {
        /// <summary>
        /// 编号
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// 编号文本
        /// </summary>
        public string SNumber { get; set; }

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
        public string Value1 { get; set; }

        /// <summary>
        /// 第2通道数据
        /// </summary>
        public string Value2 { get; set; }

        /// <summary>
        /// 第3通道数据
        /// </summary>
        public string Value3 { get; set; }

        /// <summary>
        /// 第4通道数据
        /// </summary>
        public string Value4 { get; set; }

        /// <summary>
        /// 第5通道数据
        /// </summary>
        public string Value5 { get; set; }

        /// <summary>
        /// 第6通道数据
        /// </summary>
        public string Value6 { get; set; }

        /// <summary>
        /// 第7通道数据
        /// </summary>
        public string Value7 { get; set; }

        /// <summary>
        /// 第8通道数据
        /// </summary>
        public string Value8 { get; set; }

        /// <summary>
        /// 第9通道数据
        /// </summary>
        public string Value9 { get; set; }

        /// <summary>
        /// 第10通道数据
        /// </summary>
        public string Value10 { get; set; }

        /// <summary>
        /// 第11通道数据
        /// </summary>
        public string Value11 { get; set; }

        /// <summary>
        /// 第12通道数据
        /// </summary>
        public string Value12 { get; set; }

        /// <summary>
        /// 第13通道数据
        /// </summary>
        public string Value13 { get; set; }

        /// <summary>
        /// 第14通道数据
        /// </summary>
        public string Value14 { get; set; }

        /// <summary>
        /// 第15通道数据
        /// </summary>
        public string Value15 { get; set; }

        /// <summary>
        /// 第16通道数据
        /// </summary>
        public string Value16 { get; set; }

        /// <summary>
        /// 第17通道数据
        /// </summary>
        public string Value17 { get; set; }

        /// <summary>
        /// 第18通道数据
        /// </summary>
        public string Value18 { get; set; }

        /// <summary>
        /// 第19通道数据
        /// </summary>
        public string Value19 { get; set; }

        /// <summary>
        /// 第20通道数据
        /// </summary>
        public string Value20 { get; set; }

        /// <summary>
        /// 第21通道数据
        /// </summary>
        public string Value21 { get; set; }

        /// <summary>
        /// 第22通道数据
        /// </summary>
        public string Value22 { get; set; }

        /// <summary>
        /// 第23通道数据
        /// </summary>
        public string Value23 { get; set; }

        /// <summary>
        /// 第24通道数据
        /// </summary>
        public string Value24 { get; set; }

        /// <summary>
        /// 第25通道数据
        /// </summary>
        public string Value25 { get; set; }

        /// <summary>
        /// 第26通道数据
        /// </summary>
        public string Value26 { get; set; }

        /// <summary>
        /// 第27通道数据
        /// </summary>
        public string Value27 { get; set; }

        /// <summary>
        /// 第28通道数据
        /// </summary>
        public string Value28 { get; set; }

        /// <summary>
        /// 第29通道数据
        /// </summary>
        public string Value29 { get; set; }

        /// <summary>
        /// 第30通道数据
        /// </summary>
        public string Value30 { get; set; }

        /// <summary>
        /// 第31通道数据
        /// </summary>
        public string Value31 { get; set; }

        /// <summary>
        /// 第32通道数据
        /// </summary>
        public string Value32 { get; set; }

        /// <summary>
        /// 第33通道数据
        /// </summary>
        public string Value33 { get; set; }

        /// <summary>
        /// 第34通道数据
        /// </summary>
        public string Value34 { get; set; }

        /// <summary>
        /// 第35通道数据
        /// </summary>
        public string Value35 { get; set; }

        /// <summary>
        /// 第36通道数据
        /// </summary>
        public string Value36 { get; set; }

        /// <summary>
        /// 第37通道数据
        /// </summary>
        public string Value37 { get; set; }

        /// <summary>
        /// 第38通道数据
        /// </summary>
        public string Value38 { get; set; }

        /// <summary>
        /// 第39通道数据
        /// </summary>
        public string Value39 { get; set; }

        /// <summary>
        /// 第40通道数据
        /// </summary>
        public string Value40 { get; set; }

        /// <summary>
        /// 第41通道数据
        /// </summary>
        public string Value41 { get; set; }

        /// <summary>
        /// 第42通道数据
        /// </summary>
        public string Value42 { get; set; }

        /// <summary>
        /// 第43通道数据
        /// </summary>
        public string Value43 { get; set; }

        /// <summary>
        /// 第44通道数据
        /// </summary>
        public string Value44 { get; set; }

        /// <summary>
        /// 第45通道数据
        /// </summary>
        public string Value45 { get; set; }

        /// <summary>
        /// 第46通道数据
        /// </summary>
        public string Value46 { get; set; }

        /// <summary>
        /// 第47通道数据
        /// </summary>
        public string Value47 { get; set; }

        /// <summary>
        /// 第48通道数据
        /// </summary>
        public string Value48 { get; set; }

        /// <summary>
        /// 第49通道数据
        /// </summary>
        public string Value49 { get; set; }

        /// <summary>
        /// 第50通道数据
        /// </summary>
        public string Value50 { get; set; }

        /// <summary>
        /// 第51通道数据
        /// </summary>
        public string Value51 { get; set; }

        /// <summary>
        /// 第52通道数据
        /// </summary>
        public string Value52 { get; set; }

        /// <summary>
        /// 第53通道数据
        /// </summary>
        public string Value53 { get; set; }

        /// <summary>
        /// 第54通道数据
        /// </summary>
        public string Value54 { get; set; }

        /// <summary>
        /// 第55通道数据
        /// </summary>
        public string Value55 { get; set; }

        /// <summary>
        /// 第56通道数据
        /// </summary>
        public string Value56 { get; set; }

        /// <summary>
        /// 第57通道数据
        /// </summary>
        public string Value57 { get; set; }

        /// <summary>
        /// 第58通道数据
        /// </summary>
        public string Value58 { get; set; }

        /// <summary>
        /// 第59通道数据
        /// </summary>
        public string Value59 { get; set; }

        /// <summary>
        /// 第60通道数据
        /// </summary>
        public string Value60 { get; set; }

        /// <summary>
        /// 第61通道数据
        /// </summary>
        public string Value61 { get; set; }

        /// <summary>
        /// 第62通道数据
        /// </summary>
        public string Value62 { get; set; }

        /// <summary>
        /// 第63通道数据
        /// </summary>
        public string Value63 { get; set; }

        /// <summary>
        /// 第64通道数据
        /// </summary>
        public string Value64 { get; set; }

        /// <summary>
        /// 第65通道数据
        /// </summary>
        public string Value65 { get; set; }

        /// <summary>
        /// 第66通道数据
        /// </summary>
        public string Value66 { get; set; }

        /// <summary>
        /// 第67通道数据
        /// </summary>
        public string Value67 { get; set; }

        /// <summary>
        /// 第68通道数据
        /// </summary>
        public string Value68 { get; set; }

        /// <summary>
        /// 第69通道数据
        /// </summary>
        public string Value69 { get; set; }

        /// <summary>
        /// 第70通道数据
        /// </summary>
        public string Value70 { get; set; }

        /// <summary>
        /// 第71通道数据
        /// </summary>
        public string Value71 { get; set; }

        /// <summary>
        /// 第72通道数据
        /// </summary>
        public string Value72 { get; set; }

        /// <summary>
        /// 第73通道数据
        /// </summary>
        public string Value73 { get; set; }

        /// <summary>
        /// 第74通道数据
        /// </summary>
        public string Value74 { get; set; }

        /// <summary>
        /// 第75通道数据
        /// </summary>
        public string Value75 { get; set; }

        /// <summary>
        /// 第76通道数据
        /// </summary>
        public string Value76 { get; set; }

        /// <summary>
        /// 第77通道数据
        /// </summary>
        public string Value77 { get; set; }

        /// <summary>
        /// 第78通道数据
        /// </summary>
        public string Value78 { get; set; }

        /// <summary>
        /// 第79通道数据
        /// </summary>
        public string Value79 { get; set; }

        /// <summary>
        /// 第80通道数据
        /// </summary>
        public string Value80 { get; set; }

        /// <summary>
        /// 第81通道数据
        /// </summary>
        public string Value81 { get; set; }

        /// <summary>
        /// 第82通道数据
        /// </summary>
        public string Value82 { get; set; }

        /// <summary>
        /// 第83通道数据
        /// </summary>
        public string Value83 { get; set; }

        /// <summary>
        /// 第84通道数据
        /// </summary>
        public string Value84 { get; set; }

        /// <summary>
        /// 第85通道数据
        /// </summary>
        public string Value85 { get; set; }

        /// <summary>
        /// 第86通道数据
        /// </summary>
        public string Value86 { get; set; }

        /// <summary>
        /// 第87通道数据
        /// </summary>
        public string Value87 { get; set; }

        /// <summary>
        /// 第88通道数据
        /// </summary>
        public string Value88 { get; set; }

        /// <summary>
        /// 第89通道数据
        /// </summary>
        public string Value89 { get; set; }

        /// <summary>
        /// 第90通道数据
        /// </summary>
        public string Value90 { get; set; }

        /// <summary>
        /// 第91通道数据
        /// </summary>
        public string Value91 { get; set; }

        /// <summary>
        /// 第92通道数据
        /// </summary>
        public string Value92 { get; set; }

        /// <summary>
        /// 第93通道数据
        /// </summary>
        public string Value93 { get; set; }

        /// <summary>
        /// 第94通道数据
        /// </summary>
        public string Value94 { get; set; }

        /// <summary>
        /// 第95通道数据
        /// </summary>
        public string Value95 { get; set; }

        /// <summary>
        /// 第96通道数据
        /// </summary>
        public string Value96 { get; set; }

        /// <summary>
        /// 第97通道数据
        /// </summary>
        public string Value97 { get; set; }

        /// <summary>
        /// 第98通道数据
        /// </summary>
        public string Value98 { get; set; }

        /// <summary>
        /// 第99通道数据
        /// </summary>
        public string Value99 { get; set; }

        /// <summary>
        /// 第100通道数据
        /// </summary>
        public string Value100 { get; set; }

        /// <summary>
        /// 第101通道数据
        /// </summary>
        public string Value101 { get; set; }

        /// <summary>
        /// 第102通道数据
        /// </summary>
        public string Value102 { get; set; }

        /// <summary>
        /// 第103通道数据
        /// </summary>
        public string Value103 { get; set; }

        /// <summary>
        /// 第104通道数据
        /// </summary>
        public string Value104 { get; set; }

        /// <summary>
        /// 第105通道数据
        /// </summary>
        public string Value105 { get; set; }

        /// <summary>
        /// 第106通道数据
        /// </summary>
        public string Value106 { get; set; }

        /// <summary>
        /// 第107通道数据
        /// </summary>
        public string Value107 { get; set; }

        /// <summary>
        /// 第108通道数据
        /// </summary>
        public string Value108 { get; set; }

        /// <summary>
        /// 第109通道数据
        /// </summary>
        public string Value109 { get; set; }

        /// <summary>
        /// 第110通道数据
        /// </summary>
        public string Value110 { get; set; }

        /// <summary>
        /// 第111通道数据
        /// </summary>
        public string Value111 { get; set; }

        /// <summary>
        /// 第112通道数据
        /// </summary>
        public string Value112 { get; set; }

        /// <summary>
        /// 第113通道数据
        /// </summary>
        public string Value113 { get; set; }

        /// <summary>
        /// 第114通道数据
        /// </summary>
        public string Value114 { get; set; }

        /// <summary>
        /// 第115通道数据
        /// </summary>
        public string Value115 { get; set; }

        /// <summary>
        /// 第116通道数据
        /// </summary>
        public string Value116 { get; set; }

        /// <summary>
        /// 第117通道数据
        /// </summary>
        public string Value117 { get; set; }

        /// <summary>
        /// 第118通道数据
        /// </summary>
        public string Value118 { get; set; }

        /// <summary>
        /// 第119通道数据
        /// </summary>
        public string Value119 { get; set; }

        /// <summary>
        /// 第120通道数据
        /// </summary>
        public string Value120 { get; set; }

        /// <summary>
        /// 第121通道数据
        /// </summary>
        public string Value121 { get; set; }

        /// <summary>
        /// 第122通道数据
        /// </summary>
        public string Value122 { get; set; }

        /// <summary>
        /// 第123通道数据
        /// </summary>
        public string Value123 { get; set; }

        /// <summary>
        /// 第124通道数据
        /// </summary>
        public string Value124 { get; set; }

        /// <summary>
        /// 第125通道数据
        /// </summary>
        public string Value125 { get; set; }

        /// <summary>
        /// 第126通道数据
        /// </summary>
        public string Value126 { get; set; }

        /// <summary>
        /// 第127通道数据
        /// </summary>
        public string Value127 { get; set; }

        /// <summary>
        /// 第128通道数据
        /// </summary>
        public string Value128 { get; set; }
    }
}
