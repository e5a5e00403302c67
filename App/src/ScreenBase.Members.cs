using System;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.CommonControls;

namespace App
{
    // The other names the screens give to ScreenBase's members; each forwards to the one in
    // ScreenBase.cs.
    public partial class ScreenBase
    {
        public static DialogResult ShowDialog(ScreenBase screen) { return ShowModal(screen); }

        // The working area
        public Rectangle WorkArea { get { return WorkingArea; } }
        public Rectangle ContentBounds { get { return WorkingArea; } }
        public Rectangle ContentArea { get { return WorkingArea; } }
        public Rectangle ClientArea { get { return WorkingArea; } }
        public Rectangle ClientBounds { get { return WorkingArea; } }
        public Rectangle ClientRect { get { return WorkingArea; } }
        public Rectangle MainControlArea { get { return WorkingArea; } }
        public Rectangle MovableClientArea { get { return WorkingArea; } }

        // The title bar
        public bool ShowCaption { get { return ShowTitleBar; } set { ShowTitleBar = value; } }
        public bool HasCaption { get { return ShowTitleBar; } set { ShowTitleBar = value; } }
        public bool ShowHeader { get { return ShowTitleBar; } set { ShowTitleBar = value; } }
        public string Title { get { return Caption; } set { Caption = value; } }
        public string HeaderText { get { return Caption; } set { Caption = value; } }
        public string HeaderTitle { get { return Caption; } set { Caption = value; } }
        public string CaptionText { get { return Caption; } set { Caption = value; } }
        public string sTitleBarText { get { return Caption; } set { Caption = value; } }
        public string HeaderSubtitle { get { return Subtitle; } set { Subtitle = value; } }
        public string SubCaptionText { get { return Subtitle; } set { Subtitle = value; } }
        public bool CloseButtonVisible { get { return ShowCloseButton; } set { ShowCloseButton = value; } }
        public bool bThinButtonBar { get { return Condensed; } set { Condensed = value; } }
        public WindowStyle FrameStyle { get { return Style; } set { Style = value; } }
        public bool IsDialog { get { return Style == WindowStyle.Dialog; } set { Style = value ? WindowStyle.Dialog : WindowStyle.Normal; } }
        public static Color FocusColor { get { return HighlightColor; } }
        public static Color FocusedItemColor { get { return HighlightColor; } }
        public static Color CBackgr { get { return HighlightColor; } }

        // The menu bar
        public bool ShowToolbar { get { return ShowMenuBar; } set { ShowMenuBar = value; } }
        public bool IsFullScreen { get { return !ShowMenuBar; } set { ShowMenuBar = !value; } }
        // The whole menu bar: the three soft keys at once.
        public bool SetDefaultSoftKeyViews { get { return MenuEnabled && BackEnabled && RightButtonEnabled; } set { MenuEnabled = BackEnabled = RightButtonEnabled = value; } }

        // The left soft key (cancel, back)
        public string LeftButton { get { return LeftButtonText; } set { LeftButtonText = value; } }
        public string LeftSoftKeyText { get { return LeftButtonText; } set { LeftButtonText = value; } }
        public string LeftToolText { get { return LeftButtonText; } set { LeftButtonText = value; } }
        public bool EnableLeftTool { get { return BackEnabled; } set { BackEnabled = value; } }
        public event EventHandler LeftSoftKeyReleased { add { LeftButtonClick += value; } remove { LeftButtonClick -= value; } }
        public event EventHandler LeftToolUpdated { add { LeftButtonClick += value; } remove { LeftButtonClick -= value; } }
        public event EventHandler BackClick { add { LeftButtonClick += value; } remove { LeftButtonClick -= value; } }
        public event EventHandler CancelClicked { add { LeftButtonClick += value; } remove { LeftButtonClick -= value; } }
        public event EventHandler MenuPanelCancel { add { LeftButtonClick += value; } remove { LeftButtonClick -= value; } }
        public event EventHandler NavigateClicked { add { LeftButtonClick += value; } remove { LeftButtonClick -= value; } }

        // The right soft key (OK, accept, action, next)
        public string RightButton { get { return RightButtonText; } set { RightButtonText = value; } }
        public string RightSoftKeyText { get { return RightButtonText; } set { RightButtonText = value; } }
        public string RightToolText { get { return RightButtonText; } set { RightButtonText = value; } }
        public string OkButtonText { get { return RightButtonText; } set { RightButtonText = value; } }
        public string OkText { get { return RightButtonText; } set { RightButtonText = value; } }
        public string AcceptButtonText { get { return RightButtonText; } set { RightButtonText = value; } }
        public string ActionText { get { return RightButtonText; } set { RightButtonText = value; } }
        public string ActionButtonText { get { return RightButtonText; } set { RightButtonText = value; } }
        public bool RightButtonShow { get { return ShowRightButton; } set { ShowRightButton = value; } }
        public bool RightButtonVisible { get { return ShowRightButton; } set { ShowRightButton = value; } }
        public bool ShowOkButton { get { return ShowRightButton; } set { ShowRightButton = value; } }
        public bool HasOkButton { get { return ShowRightButton; } set { ShowRightButton = value; } }
        public bool ShowAcceptButton { get { return ShowRightButton; } set { ShowRightButton = value; } }
        public bool ShowActionButton { get { return ShowRightButton; } set { ShowRightButton = value; } }
        public bool ShowAction { get { return ShowRightButton; } set { ShowRightButton = value; } }
        public bool OkButtonEnabled { get { return RightButtonEnabled; } set { RightButtonEnabled = value; } }
        public bool EnableRightTool { get { return RightButtonEnabled; } set { RightButtonEnabled = value; } }
        public event EventHandler RightSoftKeyReleased { add { RightButtonClick += value; } remove { RightButtonClick -= value; } }
        public event EventHandler RightToolUpdated { add { RightButtonClick += value; } remove { RightButtonClick -= value; } }
        public event EventHandler OkClick { add { RightButtonClick += value; } remove { RightButtonClick -= value; } }
        public event EventHandler OkClicked { add { RightButtonClick += value; } remove { RightButtonClick -= value; } }
        public event EventHandler AcceptClicked { add { RightButtonClick += value; } remove { RightButtonClick -= value; } }
        public event EventHandler ActionClick { add { RightButtonClick += value; } remove { RightButtonClick -= value; } }
        public event EventHandler ActionClicked { add { RightButtonClick += value; } remove { RightButtonClick -= value; } }
        public event EventHandler ActionButtonClick { add { RightButtonClick += value; } remove { RightButtonClick -= value; } }
        public event EventHandler MenuPanelShow { add { RightButtonClick += value; } remove { RightButtonClick -= value; } }

        // The menu button
        public string MenuText { get { return MenuButtonText; } set { MenuButtonText = value; } }
        protected string hintText { get { return MenuButtonText; } set { MenuButtonText = value; } }
        public void ResetButtons() { ResetSoftKeys(); }
        public event EventHandler MenuClicked { add { MenuButtonClick += value; } remove { MenuButtonClick -= value; } }

        // Content panels
        public TouchPanel createTouchPanel(Rectangle bounds) { return CreateTouchPanel(bounds); }
        public TouchPanel CreateScrollPanel(Rectangle bounds) { return CreateTouchPanel(bounds); }
        public TouchPanel CreatePanel(Rectangle bounds) { return CreateTouchPanel(bounds); }
        public TouchPanel CreateContainer(Rectangle bounds) { return CreateTouchPanel(bounds); }
        public TouchPanel CreateContentPanel(Rectangle bounds) { return CreateTouchPanel(bounds); }
        public TouchPanel CreatePagePanel(Rectangle bounds) { return CreateTouchPanel(bounds); }
        public TouchPanel LeftPanel(Rectangle bounds) { return CreateTouchPanel(bounds); }
        public void RegisterScrollPanel(ScrollableControl panel) { RegisterTouchPanel(panel); }
        public void RegisterPanel(ScrollableControl panel) { RegisterTouchPanel(panel); }
        public void RegisterContainer(ScrollableControl panel) { RegisterTouchPanel(panel); }
        public void AttachTouchPanel(ScrollableControl panel) { RegisterTouchPanel(panel); }
        public void AttachScrollPanel(ScrollableControl panel) { RegisterTouchPanel(panel); }
        public void AttachPanel(ScrollableControl panel) { RegisterTouchPanel(panel); }
        public void AttachScrolling(ScrollableControl panel) { RegisterTouchPanel(panel); }
        public void AttachScrollHandler(ScrollableControl panel) { RegisterTouchPanel(panel); }
        public void SetScrollContent(ScrollableControl panel) { RegisterTouchPanel(panel); }
        public void AddContent(ScrollableControl panel) { RegisterTouchPanel(panel); }
        public void AddPage(ScrollableControl panel) { RegisterTouchPanel(panel); }
        public void InitializePanel(ScrollableControl panel) { RegisterTouchPanel(panel); }
        public void setCurrentFocusedControl(ScrollableControl panel) { ActivatePanel(panel); }

        // Busy state
        public void BeginBusy() { BeginOperation(true); }
        public void EndBusy() { EndOperation(true); }

        // Keys
        internal bool IsInMode(DeviceModel mode) { return SupportsHardwareKeys(mode); }
        internal bool c9b122be2f56ae8208459049a32ea3538(DeviceModel mode) { return SupportsHardwareKeys(mode); }
        public bool cf943c822d0de545936ccc29c00323569(Keys key) { return IsRightSoftKey(key); }
        public bool c0c4f7a404738847e9bbddbf49d7eb481(Keys key) { return IsLeftSoftKey(key); }
        public bool IsShortcut1(Keys key) { return IsFirstToolKey(key); }
        public bool IsShortcut2(Keys key) { return IsSecondToolKey(key); }
        public bool IsShortcut3(Keys key) { return IsThirdToolKey(key); }
        public bool IsShortcut4(Keys key) { return IsFourthToolKey(key); }
        public bool c16d688c6c4d3ba4dfdac6db759e8af43(Keys key) { return IsFirstToolKey(key); }
        public bool c14f71b8ff7624fb0c8cdeebfe7932789(Keys key) { return IsSecondToolKey(key); }
        public bool cf133ebb22de5788e8057d3a6d393d1e0(Keys key) { return IsThirdToolKey(key); }
        public bool c2c8eb914760cccb16bbbba7314f50a23(Keys key) { return IsFourthToolKey(key); }
    }
}
