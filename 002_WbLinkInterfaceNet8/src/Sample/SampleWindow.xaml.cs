/*
 * Switches the window between two user controls like pages, one visible at a time. The Next and
 * Previous handlers pass +1 or -1 to Navigate, which moves a shared page index and shows only the
 * control for that index. The constructor starts on the first control with index zero.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace WbLinkInterfaceNet8.Sample
{
    /// <summary>
    /// SampleWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class SampleWindow : Window
    {
        #region [プロパティ]
        internal SampleProp Prop
        {
            get; set;
        }
        #endregion

        #region [コンストラクタ]
        internal SampleWindow(SampleProp prop)
        {
            this.InitializeComponent();
            this.Uc1.Visibility = Visibility.Visible;
            this.Uc2.Visibility = Visibility.Hidden;

            // This must match Uc1 being the visible control, because Navigate treats index 0 as
            // Uc1.
            navigatorIndex = 0;
            this.Prop = prop;
        }

        #endregion

        #region [イベント]

        #region ボタンイベント

        // 次へボタン
        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            Navigate(1);
        }

        // 戻るボタン
        private void BtnPrevious_Click(object sender, RoutedEventArgs e)
        {
            Navigate(-1);
        }

        #endregion

        #region 画面遷移
        // 画面個数
        enum panelElement
        {
            /// <summary>
            /// Member order sets the index each control shows at, and the member count is the upper
            /// limit Navigate checks.
            /// </summary>
            UC1,
            UC2,
        }
        int navigatorIndex;

        // 画面遷移
        private void Navigate(int direction)
        {
            // Moves outside 0 to count-1 are ignored, so Previous at index 0 gives -1 and nothing
            // changes.
            if (navigatorIndex + direction >= 0
                && navigatorIndex + direction < Enum.GetNames(typeof(panelElement)).Length)
            {
                // 画面遷移数更新
                navigatorIndex += direction;
                // すべて非表示化処理
                this.Uc1.Visibility = Visibility.Hidden;
                // Hiding both first leaves only the chosen control visible after the switch.
                this.Uc2.Visibility = Visibility.Hidden;

                // 画面遷移数で表示画面切り替え
                switch (navigatorIndex)
                {
                    case (int)panelElement.UC1:
                        this.Uc1.Visibility = Visibility.Visible;
                        break;
                    case (int)panelElement.UC2:
                        this.Uc2.Visibility = Visibility.Visible;
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion

        #endregion
    }
}
