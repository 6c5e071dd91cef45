/*
 * Extension methods that turn a string into an int and a device data record into channel-indexed
 * forms. ChannelValueList copies the record's 128 numbered Value properties into a dictionary
 * keyed by channel number, and ToStringData uses that dictionary to build a
 * NewChannelsDataViewModel. It copies the record's header fields, then hands the first chCnt
 * channel values one by one to UtilHelper.SetNewChannelsDataViewModel.
 */
using System.Collections.Generic;

namespace IXVEVAN.Helpers
{
    /// <summary>
    /// 转换辅助类
    /// </summary>
    public static class ConvertHelper
    {
        /// <summary>
        /// 字符串反序列化为int
        /// </summary>
        public static int ToInt(this string str)
        {
            // int.Parse uses the current culture and allows surrounding whitespace, so " 42 "
            // gives 42. It throws ArgumentNullException on null, FormatException on text such as
            // "4.2" or "", and OverflowException for values outside the int range.
            return int.Parse(str);
        }

        /// <summary>
        /// 通道数据字典
        /// </summary>
        public static Dictionary<int, decimal> ChannelValueList(this Models.ViewModels.DeviceDataViewModel model)
        {
            // Keys are 1-based channel numbers, so channel n always maps to property Valuen. Each
            // key is a distinct constant, so Add never hits a duplicate key.
            var dic = new Dictionary<int, decimal>();
            // Key 1 takes Value1. The same pattern runs unbroken through key 128 taking Value128.
            dic.Add(1, model.Value1);
            dic.Add(2, model.Value2);
            dic.Add(3, model.Value3);
            dic.Add(4, model.Value4);
            dic.Add(5, model.Value5);
            dic.Add(6, model.Value6);
            dic.Add(7, model.Value7);
            dic.Add(8, model.Value8);
            dic.Add(9, model.Value9);
            dic.Add(10, model.Value10);
            dic.Add(11, model.Value11);
            dic.Add(12, model.Value12);
            dic.Add(13, model.Value13);
            dic.Add(14, model.Value14);
            dic.Add(15, model.Value15);
            dic.Add(16, model.Value16);
            dic.Add(17, model.Value17);
            dic.Add(18, model.Value18);
            dic.Add(19, model.Value19);
            dic.Add(20, model.Value20);
            dic.Add(21, model.Value21);
            dic.Add(22, model.Value22);
            dic.Add(23, model.Value23);
            dic.Add(24, model.Value24);
            dic.Add(25, model.Value25);
            dic.Add(26, model.Value26);
            dic.Add(27, model.Value27);
            dic.Add(28, model.Value28);
            dic.Add(29, model.Value29);
            dic.Add(30, model.Value30);
            dic.Add(31, model.Value31);
            dic.Add(32, model.Value32);
            dic.Add(33, model.Value33);
            dic.Add(34, model.Value34);
            dic.Add(35, model.Value35);
            dic.Add(36, model.Value36);
            dic.Add(37, model.Value37);
            dic.Add(38, model.Value38);
            dic.Add(39, model.Value39);
            dic.Add(40, model.Value40);
            dic.Add(41, model.Value41);
            dic.Add(42, model.Value42);
            dic.Add(43, model.Value43);
            dic.Add(44, model.Value44);
            dic.Add(45, model.Value45);
            dic.Add(46, model.Value46);
            dic.Add(47, model.Value47);
            dic.Add(48, model.Value48);
            dic.Add(49, model.Value49);
            dic.Add(50, model.Value50);
            dic.Add(51, model.Value51);
            dic.Add(52, model.Value52);
            dic.Add(53, model.Value53);
            dic.Add(54, model.Value54);
            dic.Add(55, model.Value55);
            dic.Add(56, model.Value56);
            dic.Add(57, model.Value57);
            dic.Add(58, model.Value58);
            dic.Add(59, model.Value59);
            dic.Add(60, model.Value60);
            dic.Add(61, model.Value61);
            dic.Add(62, model.Value62);
            dic.Add(63, model.Value63);
            dic.Add(64, model.Value64);
            dic.Add(65, model.Value65);
            dic.Add(66, model.Value66);
            dic.Add(67, model.Value67);
            dic.Add(68, model.Value68);
            dic.Add(69, model.Value69);
            dic.Add(70, model.Value70);
            dic.Add(71, model.Value71);
            dic.Add(72, model.Value72);
            dic.Add(73, model.Value73);
            dic.Add(74, model.Value74);
            dic.Add(75, model.Value75);
            dic.Add(76, model.Value76);
            dic.Add(77, model.Value77);
            dic.Add(78, model.Value78);
            dic.Add(79, model.Value79);
            dic.Add(80, model.Value80);
            dic.Add(81, model.Value81);
            dic.Add(82, model.Value82);
            dic.Add(83, model.Value83);
            dic.Add(84, model.Value84);
            dic.Add(85, model.Value85);
            dic.Add(86, model.Value86);
            dic.Add(87, model.Value87);
            dic.Add(88, model.Value88);
            dic.Add(89, model.Value89);
            dic.Add(90, model.Value90);
            dic.Add(91, model.Value91);
            dic.Add(92, model.Value92);
            dic.Add(93, model.Value93);
            dic.Add(94, model.Value94);
            dic.Add(95, model.Value95);
            dic.Add(96, model.Value96);
            dic.Add(97, model.Value97);
            dic.Add(98, model.Value98);
            dic.Add(99, model.Value99);
            dic.Add(100, model.Value100);
            dic.Add(101, model.Value101);
            dic.Add(102, model.Value102);
            dic.Add(103, model.Value103);
            dic.Add(104, model.Value104);
            dic.Add(105, model.Value105);
            dic.Add(106, model.Value106);
            dic.Add(107, model.Value107);
            dic.Add(108, model.Value108);
            dic.Add(109, model.Value109);
            dic.Add(110, model.Value110);
            dic.Add(111, model.Value111);
            dic.Add(112, model.Value112);
            dic.Add(113, model.Value113);
            dic.Add(114, model.Value114);
            dic.Add(115, model.Value115);
            dic.Add(116, model.Value116);
            dic.Add(117, model.Value117);
            dic.Add(118, model.Value118);
            dic.Add(119, model.Value119);
            dic.Add(120, model.Value120);
            dic.Add(121, model.Value121);
            dic.Add(122, model.Value122);
            dic.Add(123, model.Value123);
            dic.Add(124, model.Value124);
            dic.Add(125, model.Value125);
            dic.Add(126, model.Value126);
            dic.Add(127, model.Value127);
            dic.Add(128, model.Value128);
            // The dictionary always holds all 128 channels, however many the device actually uses.
            // Callers pick the channels they need by key.
            return dic;
        }

        /// <summary>
        /// 通道值字符串
        /// </summary>
        public static Models.ViewModels.NewChannelsDataViewModel ToStringData(this Models.ViewModels.DeviceDataViewModel model,int chCnt)
        {
            // Only the header fields are set here. SNum on the source record goes into SNumber on
            // the new model, and channel values are filled in by the loop below.
            var modelNew = new Models.ViewModels.NewChannelsDataViewModel()
            {
                Number = model.Number,
                SNumber = model.SNum,
                Date = model.Date,
                Time = model.Time
            };

            // A fresh 128-entry dictionary is built on every call. This gives the loop lookup by
            // channel number instead of by property name.
            var dic = model.ChannelValueList();

            // chCnt is the number of leading channels to copy. At zero or below the loop body
            // never runs and no channel is set. Above 128 the lookup dic[129] throws
            // KeyNotFoundException. For example, chCnt = 3 runs i = 0, 1, 2 and passes channels 1,
            // 2, 3 with Value1, Value2, Value3.
            for (int i = 0; i < chCnt; i++)
            {
                // i + 1 converts the zero-based loop index to the 1-based channel number. It is
                // used both as the channel argument and as the dictionary key.
                Helpers.UtilHelper.SetNewChannelsDataViewModel(modelNew,i + 1, dic[i + 1]);
            }

            return modelNew;
        }
    }
}
