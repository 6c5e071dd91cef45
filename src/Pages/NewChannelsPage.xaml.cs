/*
 * Builds a grid of channel labels and checkboxes in groups of eight and keeps channel boxes and
 * group boxes in step. Every selection change is reported through ChannelSelectedChanged as a map
 * of channel number to selected state. Group boxes carry a "G"-prefixed tag and channel boxes
 * carry the channel number, and the shared Checked/Unchecked handlers use that tag to route each
 * click to CheckGroup or CheckOne. IsOneChecked stops a group box from clearing its whole group
 * when the code, not the user, unchecks it. Double-clicking a channel label changes that channel's
 * colour in ChannelsColor, saves the list and raises ChannelCurveColorChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using IXVEVAN.Configs;
using IXVEVAN.Events;
using IXVEVAN.Helpers;

namespace IXVEVAN.Pages
{
    /// <summary>
    /// 自定义通道
    /// </summary>
    public partial class NewChannelsPage : Page
    {

        #region 变量
        /// <summary>
        /// 分组列表
        /// </summary>
        private Dictionary<int, List<int>> GroupList { get; set; }
        /// <summary>
        /// 通道总数
        /// </summary>
        private int ChannelCnt { get { var conf = UserConfigHelper<UserConfig>.Instance.Device; int cnt = conf.ChannelCount; if (cnt <= 0) cnt = 8; return cnt; } }
        #endregion

        #region 事件
        /// <summary>
        /// 通道选择发生改变事件
        /// </summary>
        public event System.Action<object, ChannelSelectedChangedEventArgs> ChannelSelectedChanged;
        /// <summary>
        /// 通道曲线颜色改变事件
        /// </summary>
        public event System.Action<object, ChannelCurveColorChangedEventArgs> ChannelCurveColorChanged;
        #endregion

        #region 属性
        /// <summary>
        /// 通道关联的复选框
        /// </summary>
        private List<CheckBox> CheckBoxList { get; set; }
        /// <summary>
        /// 是否已选中按组选择
        /// </summary>
        private bool IsOneChecked { get; set; }
        /// <summary>
        /// 通道颜色
        /// </summary>
        public List<System.Windows.Media.Color> ChannelsColor { get; set; }
        #endregion

        #region 构造
        /// <summary>
        /// 自定义通道
        /// </summary>
        public NewChannelsPage()
        {
            // Only the XAML-declared content is built here; the channel cells are created by Init,
            // which Page_Loaded and Reset call.
            InitializeComponent();
        }
        #endregion

        #region 方法
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Failures are logged, not rethrown, so an error part way through, such as
                // ChannelsColor having too few entries, leaves a partly built grid.
                Init();
            }
            catch (Exception ex)
            {
                Log4NetHelper.Error("NewChannelsPage.Page_Loaded", ex);
            }
        }

        /// <summary>
        /// 页面初始化
        /// </summary>
        private void Init()
        {
            // Both collections are replaced on every build so Reset drops the old checkboxes;
            // InitChannels fills them, so they must exist first.
            CheckBoxList = new List<CheckBox>();
            GroupList = new Dictionary<int, List<int>>();

            InitChannels();
            // Clears the stored selection flag of each configured channel, so the only selection
            // left afterwards is the one CheckGroup makes next.
            for (int i = 0; i < UserConfigHelper<UserConfig>.Instance.Device.ChannelCount; i++)
                UserConfigHelper<UserConfig>.Instance.Channel.Channels[i].IsSelected = false;
            // Checking group 1 sets channel boxes 1 to 8; each fires Chk_Checked and its own
            // event, and then the event for the whole group follows.
            CheckGroup(1, true);
        }

        /// <summary>
        /// 通道初始化
        /// </summary>
        public void InitChannels()
        {
            // Removes the previous cells and rows so a repeated call rebuilds the grid rather than
            // stacking a second copy on top.
            ChannelsGrid.Children.Clear();
            ChannelsGrid.RowDefinitions.Clear();
            int cntChannels = ChannelCnt;
            // Ceiling division by eight: 20 channels give 2 full groups plus a remainder of 4, so
            // 3 groups.
            int cntGroup = cntChannels / 8;
            if ((cntChannels % 8) > 0)
                cntGroup++;

            var tmpGroupList = new Dictionary<int, List<int>>();
            int tmpCh = 0;
            // Group keys start at 1 and each takes the next eight channel numbers, stopping at the
            // channel count: with 20 channels group 3 holds 17 to 20.
            for (int tmpGr = 0; tmpGr < cntGroup; tmpGr++)
            {
                tmpGroupList.Add(tmpGr + 1, new List<int>());
                for (int i = 0; i < 8; i++)
                {
                    tmpGroupList[tmpGr + 1].Add(tmpGr * 8 + i + 1);
                    tmpCh++;
                    if (tmpCh >= cntChannels)
                        break;
                }
            }
            this.GroupList = tmpGroupList;

            var margin = new Thickness(0.5);
            // The first half of the groups, rounded up, goes in columns 0-1 and the rest in
            // columns 2-3. With 3 groups this gives cntLeftGroup = 2, so groups 1 and 2 are on the
            // left and group 3 is on the right.
            int cntLeftGroup = cntGroup / 2 + cntGroup % 2;

            foreach (KeyValuePair<int, List<int>> group in tmpGroupList)
            {
                int col = 0;
                if (group.Key <= cntLeftGroup)
                    col = 0;
                else
                    col = 2;

                // Each group takes a block of nine rows, a header row plus up to eight channel
                // rows; right-hand groups start again at row 0, so with 3 groups group 3 shares
                // rows 0 to 8 with group 1.
                int row = 0;
                if (group.Key <= cntLeftGroup)
                    row = (group.Key - 1) * 9;
                else
                    row = (group.Key - cntLeftGroup - 1) * 9;

                // Adding one row at a time is enough because left-side rows are visited in
                // ascending order, and the right side never has more groups than the left.
                if (ChannelsGrid.RowDefinitions.Count < row + 1)
                    ChannelsGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(25, GridUnitType.Pixel) });

                #region 添加分组列

                // Empty bordered cell in the label column of the group's header row, drawn only
                // for its grid line.
                var bd = new Border() { Margin = new Thickness(0), BorderThickness = margin, BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.White) };
                ChannelsGrid.Children.Add(bd);
                Grid.SetColumn(bd, col);
                Grid.SetRow(bd, row);

                bd = new Border() { Margin = new Thickness(0), BorderThickness = margin, BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.White) };
                // The "G" plus group number tag is how the handlers and CheckBoxCheckedOne tell
                // this group box apart from channel boxes in CheckBoxList.
                var Chk = new CheckBox() { IsChecked = false, Foreground = new SolidColorBrush(System.Windows.Media.Colors.White), Tag = string.Format("G{0}", group.Key), VerticalAlignment = System.Windows.VerticalAlignment.Center, HorizontalAlignment = System.Windows.HorizontalAlignment.Center };
                bd.Child = Chk;
                CheckBoxList.Add(Chk);
                Chk.Checked += Chk_Checked;
                Chk.Unchecked += Chk_Unchecked;
                ChannelsGrid.Children.Add(bd);
                Grid.SetColumn(bd, col + 1);
                Grid.SetRow(bd, row);

                // When no right-hand group shares these rows, blank bordered cells fill columns 2
                // and 3 so the grid lines stay continuous.
                if (col == 0 && !tmpGroupList.ContainsKey(group.Key + cntLeftGroup))
                {
                    bd = new Border() { Margin = new Thickness(0), BorderThickness = margin, BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.White) };
                    ChannelsGrid.Children.Add(bd);
                    Grid.SetColumn(bd, 2);
                    Grid.SetRow(bd, row);

                    bd = new Border() { Margin = new Thickness(0), BorderThickness = margin, BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.White) };
                    ChannelsGrid.Children.Add(bd);
                    Grid.SetColumn(bd, 3);
                    Grid.SetRow(bd, row);
                }
                #endregion

                #region 添加行列

                foreach (var channel in group.Value)
                {
                    int r = 0;
                    // Row is the block start plus the channel's place in its group: channel 19
                    // with cntLeftGroup 2 gives (3-2-1)*9 + 18%8 + 1 = 3.
                    if (group.Key <= cntLeftGroup)
                        r = (group.Key - 1) * 9 + (channel - 1) % 8 + 1;
                    else
                        r = (group.Key - cntLeftGroup - 1) * 9 + (channel - 1) % 8 + 1;

                    if (ChannelsGrid.RowDefinitions.Count < r + 1)
                        ChannelsGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(25, GridUnitType.Pixel) });

                    bd = new Border() { Margin = new Thickness(0), BorderThickness = margin, BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.White) };
                    // Number is padded to three digits (7 shows "007"); colour is looked up by
                    // channel number, so ChannelsColor needs an entry at every index up to the
                    // channel count; Tag lets the double-click find the channel.
                    var lbl = new Label() { Content = channel.ToString().PadLeft(3, '0'), Tag = channel, Foreground = new SolidColorBrush(this.ChannelsColor[channel]), VerticalAlignment = System.Windows.VerticalAlignment.Center, HorizontalAlignment = System.Windows.HorizontalAlignment.Center };
                    bd.Child = lbl;
                    lbl.MouseDoubleClick += Clbl_MouseDoubleClick;
                    ChannelsGrid.Children.Add(bd);
                    Grid.SetColumn(bd, col);
                    Grid.SetRow(bd, r);

                    bd = new Border() { Margin = new Thickness(0), BorderThickness = margin, BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.White) };
                    // The integer Tag turns into plain digits through ToString, and the handlers
                    // parse those digits back with Convert.ToInt32.
                    var chkChannel = new CheckBox() { IsChecked = false, Tag = channel, VerticalAlignment = System.Windows.VerticalAlignment.Center, HorizontalAlignment = System.Windows.HorizontalAlignment.Center };
                    bd.Child = chkChannel;
                    CheckBoxList.Add(chkChannel);
                    chkChannel.Checked += Chk_Checked;
                    chkChannel.Unchecked += Chk_Unchecked;
                    ChannelsGrid.Children.Add(bd);
                    Grid.SetColumn(bd, col + 1);
                    Grid.SetRow(bd, r);

                    // channel + cntLeftGroup*8 is the channel that would sit on the same row on
                    // the right; with 20 channels and cntLeftGroup 2, channel 5 gives 21, so that
                    // row gets blanks, while channel 4 gives 20, which exists.
                    if (col == 0 && channel + cntLeftGroup * 8 > cntChannels)
                    {
                        bd = new Border() { Margin = new Thickness(0), BorderThickness = margin, BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.White) };
                        ChannelsGrid.Children.Add(bd);
                        Grid.SetColumn(bd, 2);
                        Grid.SetRow(bd, r);

                        bd = new Border() { Margin = new Thickness(0), BorderThickness = margin, BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.White) };
                        ChannelsGrid.Children.Add(bd);
                        Grid.SetColumn(bd, 3);
                        Grid.SetRow(bd, r);
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// 复选框取消选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Chk_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                var Chk = sender as CheckBox;
                if (Chk == null || Chk.Tag == null) return;
                // Tag is upper-cased before the prefix test so a lower-case "g" would also count
                // as a group tag.
                string tag = Chk.Tag.ToString().ToUpper();
                if (tag.StartsWith("G"))
                {
                    // IsOneChecked is true here only while a single channel is being unchecked and
                    // CheckBoxCheckedOne has cleared this group box; returning keeps the group's
                    // other channels selected.
                    if (this.IsOneChecked)
                        return; //已按单个操作了
                    // 按组
                    int tagGrp = Convert.ToInt32(tag.Substring(1));
                    this.CheckGroup(tagGrp, false);
                }
                else
                {
                    // Set before CheckOne so that the group box Unchecked event it triggers,
                    // handled re-entrantly, takes the early return above.
                    this.IsOneChecked = true;
                    // 按单个
                    int tagChannel = Convert.ToInt32(tag);
                    this.CheckOne(tagChannel, false);
                }
            }
            catch (Exception ex)
            {
                Log4NetHelper.Error("NewChannelsPage.Chk_Unchecked", ex);
            }
            finally
            {
                // Reset in finally, also when parsing throws, so the flag never blocks later group
                // clicks by the user.
                this.IsOneChecked = false;
            }
        }

        /// <summary>
        /// 复选框选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Chk_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                var Chk = sender as CheckBox;
                if (Chk == null || Chk.Tag == null) return;
                string tag = Chk.Tag.ToString().ToUpper();
                if (tag.StartsWith("G"))
                {
                    // Same guard as in Chk_Unchecked; on the checking path only the channel branch
                    // of Chk_Unchecked sets the flag.
                    if (this.IsOneChecked)
                        return; //已按单个操作了
                    // 按组
                    int tagGrp = Convert.ToInt32(tag.Substring(1));
                    this.CheckGroup(tagGrp, true);
                }
                else
                {
                    // 按单个
                    int tagChannel = Convert.ToInt32(tag);
                    // If this check completes the group, CheckBoxCheckedOne checks the group box,
                    // and that nested Chk_Checked runs CheckGroup, which raises a second event for
                    // the whole group range.
                    this.CheckOne(tagChannel, true);
                }
            }
            catch (Exception ex)
            {
                Log4NetHelper.Error("NewChannelsPage.Chk_Checked", ex);
            }
            finally
            {
                this.IsOneChecked = false;
            }
        }

        /// <summary>
        /// 按组选择
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="flag"></param>
        private void CheckGroup(int groupId, bool flag)
        {
            #region  复选框联动其它

            // Changing each channel box fires its own handler, so per-channel events and group-box
            // updates happen before the group event below.
            this.CheckBoxCheckedGroup(flag, groupId);

            #endregion
            #region 选择通道

            // The range is always eight wide and is not clipped to the channel count: group 3 with
            // 20 channels reports 17 to 24.
            int startChannel = (groupId - 1) * 8 + 1;
            int endChannel = groupId * 8;
            Dictionary<int, bool> channelDict = new Dictionary<int, bool>();
            for (int i = startChannel; i <= endChannel; i++)
            {
                channelDict.Add(i, flag);
            }
            //触发选择事件
            if (ChannelSelectedChanged != null)
                ChannelSelectedChanged(this, new ChannelSelectedChangedEventArgs()
                {
                    ChangedList = channelDict
                });
            #endregion
        }

        /// <summary>
        /// 按单个选择
        /// </summary>
        /// <param name="channelId"></param>
        /// <param name="flag"></param>
        private void CheckOne(int channelId, bool flag)
        {
            #region  复选框联动其它

            // May check or clear the group box, which re-enters the Checked/Unchecked handlers
            // before the event below is raised.
            this.CheckBoxCheckedOne(flag, channelId);

            #endregion
            #region 选择通道

            // Only the clicked channel is reported, even when a group event also follows from the
            // group box change.
            Dictionary<int, bool> channelDict = new Dictionary<int, bool>();
            channelDict.Add(channelId, flag);
            //触发选择事件
            if (ChannelSelectedChanged != null)
                ChannelSelectedChanged(this, new ChannelSelectedChangedEventArgs()
                {
                    ChangedList = channelDict
                });
            #endregion
        }

        /// <summary>
        /// 组选中检查设置
        /// </summary>
        /// <param name="isChecked"></param>
        /// <param name="groupId"></param>
        private void CheckBoxCheckedGroup(bool isChecked = true, int groupId = 1)
        {
            // Group boxes fall into the empty branch; only channel boxes inside the eight-wide
            // range are set.
            int startChannel = (groupId - 1) * 8 + 1;
            int endChannel = groupId * 8;
            foreach (var Chk in this.CheckBoxList)
            {
                string tag = Chk.Tag.ToString().ToUpper();
                if (tag.StartsWith("G"))
                {
                }
                else
                {
                    // 通道
                    int tagChannel = Convert.ToInt32(tag);
                    if (tagChannel >= startChannel && tagChannel <= endChannel)
                        Chk.IsChecked = isChecked;
                }
            }
        }

        /// <summary>
        /// 通道选中检查设置
        /// </summary>
        /// <param name="isChecked"></param>
        /// <param name="channelId"></param>
        private void CheckBoxCheckedOne(bool isChecked = true, int channelId = 1)
        {
            #region 计算行列

            // Ceiling division gives the channel's group: channel 16 is in group 2 and channel 17
            // in group 3.
            int groupId = channelId / 8;
            if ((channelId % 8) > 0)
                groupId++;

            int startChannel = (groupId - 1) * 8 + 1;
            int endChannel = groupId * 8;

            int cnt = 0;
            CheckBox ChkGrp = null;

            #endregion

            #region 统计

            foreach (var Chk in this.CheckBoxList)
            {
                string tag = Chk.Tag.ToString().ToUpper();
                if (tag.StartsWith("G"))
                {
                    // Locates this group's own checkbox so its state can follow the channel count
                    // below.
                    if (tag == "G" + groupId.ToString())
                    {
                        ChkGrp = Chk;
                    }
                }
                else
                {
                    // When unchecking, channel boxes are not counted, so cnt stays 0 and the
                    // second branch clears the group box for any group that has channels.
                    if (!isChecked)
                        continue;
                    // 通道
                    int tagChannel = Convert.ToInt32(tag);

                    bool chkChecked = Chk.IsChecked.GetValueOrDefault();
                    if (tagChannel >= startChannel && tagChannel <= endChannel && chkChecked == isChecked)
                        cnt++;
                }
            }

            #endregion

            #region 联动

            // The group box is checked only once all channels listed for the group in GroupList
            // are checked, which is four for a last group of four; a group number missing from
            // GroupList throws, and the calling handler logs it.
            if (this.GroupList[groupId].Count == cnt &&
                ChkGrp != null &&
                isChecked
                )
                ChkGrp.IsChecked = isChecked;
            else if (this.GroupList[groupId].Count > cnt &&
                ChkGrp != null &&
                !isChecked
                )
                ChkGrp.IsChecked = false;

            #endregion
        }

        /// <summary>
        /// 颜色选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Clbl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var lbl = sender as Label;
                if (lbl == null || lbl.Tag == null) return;
                // The label Tag holds the channel number, which is also the ChannelsColor index.
                int channelId = System.Convert.ToInt32(lbl.Tag.ToString());

                // A Windows Forms colour dialog; nothing changes unless the user confirms with OK.
                var cd = new System.Windows.Forms.ColorDialog();
                System.Windows.Forms.DialogResult result = cd.ShowDialog();
                if (result != System.Windows.Forms.DialogResult.OK) return;
                var sysCr = cd.Color;
                // Copies alpha and RGB from the System.Drawing colour into a WPF colour.
                var mediaCr = System.Windows.Media.Color.FromArgb(sysCr.A, sysCr.R, sysCr.G, sysCr.B);
                var brush = new SolidColorBrush(mediaCr);
                lbl.Foreground = brush;
                // The list is updated before it is saved, so the saved colours and the event
                // listeners see the same new value.
                this.ChannelsColor[channelId] = mediaCr;
                //保存颜色
                UtilHelper.SaveColors(this.ChannelsColor);
                //曲线颜色改变事件
                if (ChannelCurveColorChanged != null)
                    ChannelCurveColorChanged(this, new ChannelCurveColorChangedEventArgs()
                        {
                            ChannelId = channelId,
                            Color = mediaCr
                        }
                    );
            }
            catch (Exception ex)
            {
                Log4NetHelper.Error("NewChannelsPage.Clbl_MouseDoubleClick", ex);
            }
        }

        public void Reset()
        {
            // Rebuilds the grid, clears the stored channel selections and selects group 1 again,
            // the same as the first load.
            this.Init();
        }

        #endregion
    }
}
