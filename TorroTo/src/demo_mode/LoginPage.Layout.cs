#pragma warning disable
namespace TorroTo.demo_mode {
	using System;
	using System.Reflection;
	using System.Diagnostics.CodeAnalysis;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	using Xamarin.Forms.Xaml.Diagnostics;
	
	
	public partial class LoginPage : global::Xamarin.Forms.ContentPage {
		private global::Xamarin.Forms.StackLayout Custom_Navigation;
		private global::Xamarin.Forms.Label Lbl_Header;
		private global::Xamarin.Forms.ToolbarItem Btn_Sync;
		private global::Xamarin.Forms.Label Lbl_AppName;
		private global::Xamarin.Forms.Entry Entry_Mobile;
		private global::Xamarin.Forms.Frame Stack_GenerateOTP;
		private global::Xamarin.Forms.Label Lbl_OPT;
		private global::Xamarin.Forms.Entry Entry_OTP;
		private global::Xamarin.Forms.Frame Stack_Login;
		private global::Xamarin.Forms.Label Lbl_Login;
		private global::Xamarin.Forms.Label Lbl_Exit;
		private global::Xamarin.Forms.StackLayout Stack_remberme;
		private global::Xamarin.Forms.CheckBox CheckBtn;
		private global::Xamarin.Forms.Label Lbl_RememberMe;
		private global::Xamarin.Forms.Frame Stack_ResendOTP;
		private global::Xamarin.Forms.Label Lbl_ResendOTP;
		private global::Xamarin.Forms.ContentView popupDetails;
		private global::Xamarin.Forms.Label Lbl_Message;
		private global::Xamarin.Forms.Button TryAgainBtn;
		private global::Xamarin.Forms.ContentView popupDetails_Verified;
		private global::Xamarin.Forms.Label Lbl_Username;
		private global::Xamarin.Forms.Label Lbl_StateName;
		private global::Xamarin.Forms.Label Lbl_DisName;
		private global::Xamarin.Forms.Label Lbl_CC;
		private global::Xamarin.Forms.Button Btn_NotMe;
		private global::Xamarin.Forms.Button Btn_Continue;
		private global::Xamarin.Forms.ContentView popupAlreadyLogin;
		private global::Xamarin.Forms.Label Lbl_AlreadyLogin;
		private global::Xamarin.Forms.ContentView popupUnauthorized;
		private global::Xamarin.Forms.ContentView popupIncompleteForms;
		private global::Xamarin.Forms.Label Lbl_IncompleteCountstring;
		private global::Xamarin.Forms.ContentView Loading_activity;
		private global::Xamarin.Forms.Label Lbl_PleaseWait;
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private void InitializeComponent() {
			if (global::Xamarin.Forms.Internals.ResourceLoader.IsEnabled) {
				var owner = new Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery();
				owner.AssemblyName = typeof(LoginPage).GetTypeInfo().Assembly.GetName();
				owner.ResourcePath = "demo_mode/LoginPage.xaml";
				owner.Instance = this;
				if (global::Xamarin.Forms.Internals.ResourceLoader.CanProvideContentFor(owner)) {
					__InitComponentRuntime();
					return;
				}
			}
			if (global::Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider != null && global::Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider(this.GetType()) != null) {
				__InitComponentRuntime();
				return;
			}
			__InitComponentRuntime();
		}
		
		// No demo_mode/LoginPage.xaml ships with the app: the runtime path builds the page
		// with the same compiled code, so nothing is loaded from XAML.
		private void __InitComponentRuntime() {
			Xamarin.Forms.Image Govt_iconImage = new global::Xamarin.Forms.Image();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Govt_iconImage,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo",
					global::System.UriKind.RelativeOrAbsolute), 10, 14);
			Xamarin.Forms.Label lbl_headerLabel = new global::Xamarin.Forms.Label();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(lbl_headerLabel,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				12, 18);
			Xamarin.Forms.StackLayout logoTitleStackLayout = new global::Xamarin.Forms.StackLayout();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(logoTitleStackLayout,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				11, 14);
			Xamarin.Forms.StackLayout Custom_Navigation = new global::Xamarin.Forms.StackLayout();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Custom_Navigation,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				9, 10);

			Xamarin.Forms.ToolbarItem Btn_Sync = new global::Xamarin.Forms.ToolbarItem();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Btn_Sync,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				17, 6);

			Xamarin.Forms.Label Lbl_OfflineDemoLabel = new global::Xamarin.Forms.Label();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Lbl_OfflineDemoLabel,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				21, 14);
			Xamarin.Forms.Image Logo_icoImage = new global::Xamarin.Forms.Image();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Logo_icoImage,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				25, 22);
			Xamarin.Forms.Label Lbl_AppName = new global::Xamarin.Forms.Label();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Lbl_AppName,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				26, 26);

			Xamarin.Forms.Entry Entry_Mobile = new global::Xamarin.Forms.Entry();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Entry_Mobile,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				29, 26);
			Xamarin.Forms.TapGestureRecognizer tapGestureRecognizer = new global::Xamarin.Forms.TapGestureRecognizer();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(tapGestureRecognizer,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				33, 34);
			Xamarin.Forms.Label Lbl_OPT = new global::Xamarin.Forms.Label();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Lbl_OPT,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				37, 30);
			Xamarin.Forms.StackLayout stackLayout = new global::Xamarin.Forms.StackLayout();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(stackLayout,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				31, 30);
			Xamarin.Forms.Frame Stack_GenerateOTP = new global::Xamarin.Forms.Frame();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Stack_GenerateOTP,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				30, 26);
			Xamarin.Forms.Entry Entry_OTP = new global::Xamarin.Forms.Entry();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Entry_OTP,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				41, 26);
			Xamarin.Forms.TapGestureRecognizer tapGestureRecognizer1 = new global::Xamarin.Forms.TapGestureRecognizer();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(tapGestureRecognizer1,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				45, 34);
			Xamarin.Forms.Label Lbl_Login = new global::Xamarin.Forms.Label();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Lbl_Login,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				49, 30);
			Xamarin.Forms.StackLayout stackLayout2 = new global::Xamarin.Forms.StackLayout();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(stackLayout2,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				43, 30);
			Xamarin.Forms.Frame Stack_Login = new global::Xamarin.Forms.Frame();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Stack_Login,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				42, 26);
			Xamarin.Forms.TapGestureRecognizer tapGestureRecognizer2 = new global::Xamarin.Forms.TapGestureRecognizer();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(tapGestureRecognizer2,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				56, 34);
			Xamarin.Forms.Label Lbl_Exit = new global::Xamarin.Forms.Label();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Lbl_Exit,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				60, 30);
			Xamarin.Forms.StackLayout stackLayout1 = new global::Xamarin.Forms.StackLayout();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(stackLayout1,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				54, 30);
			Xamarin.Forms.Frame Stack_ExitBtn = new global::Xamarin.Forms.Frame();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Stack_ExitBtn,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				53, 26);
			Xamarin.Forms.CheckBox CheckBtn = new global::Xamarin.Forms.CheckBox();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(CheckBtn,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				64, 26);
			Xamarin.Forms.Label Lbl_RememberMe = new global::Xamarin.Forms.Label();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Lbl_RememberMe,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				65, 26);
			Xamarin.Forms.StackLayout Stack_remberme = new global::Xamarin.Forms.StackLayout();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Stack_remberme,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				63, 22);
			Xamarin.Forms.StackLayout login_stackLayout = new global::Xamarin.Forms.StackLayout();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(login_stackLayout,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				24, 22);
			Xamarin.Forms.Frame login_Frame = new global::Xamarin.Forms.Frame();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(login_Frame,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				23, 18);
			Xamarin.Forms.ScrollView login_ScrollView = new global::Xamarin.Forms.ScrollView();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(login_ScrollView,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				22, 14);
			Xamarin.Forms.Label messageLabel = new global::Xamarin.Forms.Label();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(messageLabel,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				71, 18);
			Xamarin.Forms.TapGestureRecognizer tapGestureRecognizer3 = new global::Xamarin.Forms.TapGestureRecognizer();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(tapGestureRecognizer3,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				75, 26);
			Xamarin.Forms.Label Lbl_ResendOTP = new global::Xamarin.Forms.Label();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Lbl_ResendOTP,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				79, 26);
			Xamarin.Forms.StackLayout TryAgain_stackLayout = new global::Xamarin.Forms.StackLayout();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(TryAgain_stackLayout,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				73, 22);
			Xamarin.Forms.Frame Stack_ResendOTP = new global::Xamarin.Forms.Frame();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Stack_ResendOTP,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				72, 18);
			Xamarin.Forms.StackLayout stackLayout3 = new global::Xamarin.Forms.StackLayout();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(stackLayout3,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				70, 14);
			Xamarin.Forms.StackLayout login_popup = new global::Xamarin.Forms.StackLayout();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(login_popup,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				20, 10);
			Xamarin.Forms.Label Lbl_PopupHeader = new global::Xamarin.Forms.Label();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Lbl_PopupHeader,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				90, 22);
			Xamarin.Forms.BoxView boxView = new global::Xamarin.Forms.BoxView();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(boxView,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				91, 26);
			Xamarin.Forms.Image popupImage = new global::Xamarin.Forms.Image();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(popupImage,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				92, 22);
			Xamarin.Forms.Label Lbl_Message = new global::Xamarin.Forms.Label();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Lbl_Message,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				93, 22);
			Xamarin.Forms.BoxView boxView1 = new global::Xamarin.Forms.BoxView();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(boxView1,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				95, 22);
			Xamarin.Forms.Button Btn_HideMessageVerify = new global::Xamarin.Forms.Button();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Btn_HideMessageVerify,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				97, 30);
			Xamarin.Forms.Button TryAgainBtn = new global::Xamarin.Forms.Button();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(TryAgainBtn,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				98, 30);
			Xamarin.Forms.StackLayout stackLayout5 = new global::Xamarin.Forms.StackLayout();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(stackLayout5,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				96, 26);
			Xamarin.Forms.StackLayout stackLayout4 = new global::Xamarin.Forms.StackLayout();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(stackLayout4,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				89, 22);
			Xamarin.Forms.ScrollView scrollView1 = new global::Xamarin.Forms.ScrollView();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(scrollView1,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				88, 18);
			Xamarin.Forms.Frame Stack_MessageVerify = new global::Xamarin.Forms.Frame();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Stack_MessageVerify,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				87, 14);
			Xamarin.Forms.StackLayout popup_stackLayout = new global::Xamarin.Forms.StackLayout();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(popup_stackLayout,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				86, 10);
			Xamarin.Forms.ContentView popupDetails = new global::Xamarin.Forms.ContentView();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(popupDetails,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				85, 10);
			Xamarin.Forms.Label Lbl_User = new global::Xamarin.Forms.Label();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Lbl_User,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				113, 26);
			Xamarin.Forms.BoxView boxView2 = new global::Xamarin.Forms.BoxView();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(boxView2,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				114, 26);
			Xamarin.Forms.Image Verify_icoImage = new global::Xamarin.Forms.Image();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Verify_icoImage,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				115, 26);
			Xamarin.Forms.Label Lbl_VerifyLabel = new global::Xamarin.Forms.Label();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Lbl_VerifyLabel,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				116, 26);
			Xamarin.Forms.BoxView boxView3 = new global::Xamarin.Forms.BoxView();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(boxView3,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				117, 26);
			Xamarin.Forms.Label Lbl_Name_Head = new global::Xamarin.Forms.Label();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Lbl_Name_Head,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				118, 26);
			Xamarin.Forms.Label Lbl_Username = new global::Xamarin.Forms.Label();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Lbl_Username,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				119, 26);
			Xamarin.Forms.Label Lbl_State_Head = new global::Xamarin.Forms.Label();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Lbl_State_Head,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				120, 26);
			Xamarin.Forms.Label Lbl_StateName = new global::Xamarin.Forms.Label();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Lbl_StateName,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				121, 26);
			Xamarin.Forms.Label Lbl_Dis_Head = new global::Xamarin.Forms.Label();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Lbl_Dis_Head,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				122, 26);
			Xamarin.Forms.Label Lbl_DisName = new global::Xamarin.Forms.Label();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Lbl_DisName,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				123, 26);
			Xamarin.Forms.Label Lbl_CC_Head = new global::Xamarin.Forms.Label();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Lbl_CC_Head,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				124, 26);
			Xamarin.Forms.Label Lbl_CC = new global::Xamarin.Forms.Label();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Lbl_CC,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				125, 26);
			Xamarin.Forms.BoxView boxView8 = new global::Xamarin.Forms.BoxView();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(boxView8,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				127, 26);
			Xamarin.Forms.StackLayout stackLayout6 = new global::Xamarin.Forms.StackLayout();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(stackLayout6,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				112, 26);
			Xamarin.Forms.ScrollView ScrollView_Alert = new global::Xamarin.Forms.ScrollView();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(ScrollView_Alert,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				111, 26);
			Xamarin.Forms.Button Btn_NotMe = new global::Xamarin.Forms.Button();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Btn_NotMe,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				133, 30);
			Xamarin.Forms.Button Btn_Continue = new global::Xamarin.Forms.Button();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Btn_Continue,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				134, 30);
			Xamarin.Forms.StackLayout stackLayout7 = new global::Xamarin.Forms.StackLayout();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(stackLayout7,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				132, 22);
			Xamarin.Forms.StackLayout stackLayout8 = new global::Xamarin.Forms.StackLayout();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(stackLayout8,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				110, 22);
			Xamarin.Forms.Frame frame = new global::Xamarin.Forms.Frame();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(frame,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				109, 18);
			Xamarin.Forms.StackLayout stackLayout9 = new global::Xamarin.Forms.StackLayout();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(stackLayout9,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				108, 18);
			Xamarin.Forms.ContentView popupDetails_Verified = new global::Xamarin.Forms.ContentView();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(popupDetails_Verified,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				107, 10);
			Xamarin.Forms.Label Lbl_AlreadyLoginHeader = new global::Xamarin.Forms.Label();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Lbl_AlreadyLoginHeader,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				146, 26);
			Xamarin.Forms.BoxView boxView4 = new global::Xamarin.Forms.BoxView();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(boxView4,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				147, 30);
			Xamarin.Forms.Image Error_iconImage = new global::Xamarin.Forms.Image();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Error_iconImage,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				148, 26);
			Xamarin.Forms.Label Lbl_AlreadyLogin = new global::Xamarin.Forms.Label();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Lbl_AlreadyLogin,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				149, 26);
			Xamarin.Forms.BoxView boxView5 = new global::Xamarin.Forms.BoxView();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(boxView5,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				151, 26);
			Xamarin.Forms.Button Btn_AlreadyLoginExit = new global::Xamarin.Forms.Button();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Btn_AlreadyLoginExit,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				153, 34);
			Xamarin.Forms.Button Btn_AlreadyLoginCountinue = new global::Xamarin.Forms.Button();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Btn_AlreadyLoginCountinue,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				154, 34);
			Xamarin.Forms.StackLayout stackLayout10 = new global::Xamarin.Forms.StackLayout();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(stackLayout10,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				152, 30);
			Xamarin.Forms.StackLayout stackLayout12 = new global::Xamarin.Forms.StackLayout();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(stackLayout12,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				145, 26);
			Xamarin.Forms.ScrollView ScrollView_AlreadyLogin = new global::Xamarin.Forms.ScrollView();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(ScrollView_AlreadyLogin,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				144, 22);
			Xamarin.Forms.Frame Stack_AlreadyLoginMessageVerify = new global::Xamarin.Forms.Frame();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Stack_AlreadyLoginMessageVerify,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				143, 18);
			Xamarin.Forms.StackLayout stackLayout13 = new global::Xamarin.Forms.StackLayout();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(stackLayout13,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				142, 14);
			Xamarin.Forms.ContentView popupAlreadyLogin = new global::Xamarin.Forms.ContentView();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(popupAlreadyLogin,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				141, 10);
			Xamarin.Forms.Label Lbl_ErrorMessageString = new global::Xamarin.Forms.Label();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Lbl_ErrorMessageString,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				168, 26);
			Xamarin.Forms.BoxView boxView6 = new global::Xamarin.Forms.BoxView();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(boxView6,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				169, 30);
			Xamarin.Forms.Image image = new global::Xamarin.Forms.Image();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(image,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				170, 26);
			Xamarin.Forms.Label Lbl_ErrorMessageLabel2 = new global::Xamarin.Forms.Label();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Lbl_ErrorMessageLabel2,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				171, 26);
			Xamarin.Forms.Button Btn_VisitPortal = new global::Xamarin.Forms.Button();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Btn_VisitPortal,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				173, 26);
			Xamarin.Forms.Button Btn_UnauthorizedExit = new global::Xamarin.Forms.Button();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Btn_UnauthorizedExit,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				175, 30);
			Xamarin.Forms.Button Btn_TryAgain1 = new global::Xamarin.Forms.Button();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Btn_TryAgain1,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				176, 30);
			Xamarin.Forms.StackLayout stackLayout2Copy = new global::Xamarin.Forms.StackLayout();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(stackLayout2Copy,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				174, 26);
			Xamarin.Forms.StackLayout stackLayout1Copy = new global::Xamarin.Forms.StackLayout();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(stackLayout1Copy,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				167, 26);
			Xamarin.Forms.ScrollView ScrollView_NoImport = new global::Xamarin.Forms.ScrollView();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(ScrollView_NoImport,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				166, 22);
			Xamarin.Forms.Frame Stack_Message2 = new global::Xamarin.Forms.Frame();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Stack_Message2,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				165, 18);
			Xamarin.Forms.StackLayout stackLayout14 = new global::Xamarin.Forms.StackLayout();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(stackLayout14,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				164, 14);
			Xamarin.Forms.ContentView popupUnauthorized = new global::Xamarin.Forms.ContentView();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(popupUnauthorized,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				163, 10);
			Xamarin.Forms.Label Lbl_IncompleteHeader = new global::Xamarin.Forms.Label();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Lbl_IncompleteHeader,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				190, 22);
			Xamarin.Forms.BoxView boxView7 = new global::Xamarin.Forms.BoxView();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(boxView7,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				191, 26);
			Xamarin.Forms.Image incompleteImage = new global::Xamarin.Forms.Image();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(incompleteImage,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				192, 22);
			Xamarin.Forms.Label Lbl_IncompleteCountstring = new global::Xamarin.Forms.Label();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Lbl_IncompleteCountstring,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				193, 22);
			Xamarin.Forms.Button Btn_ImportNo = new global::Xamarin.Forms.Button();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Btn_ImportNo,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				195, 26);
			Xamarin.Forms.Button Btn_ImportYes = new global::Xamarin.Forms.Button();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Btn_ImportYes,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				196, 26);
			Xamarin.Forms.StackLayout stackLayout15 = new global::Xamarin.Forms.StackLayout();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(stackLayout15,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				194, 22);
			Xamarin.Forms.Label Lbl_Or = new global::Xamarin.Forms.Label();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Lbl_Or,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				198, 26);
			Xamarin.Forms.Button Btn_ImportDelete = new global::Xamarin.Forms.Button();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Btn_ImportDelete,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				199, 22);
			Xamarin.Forms.StackLayout stackLayout16 = new global::Xamarin.Forms.StackLayout();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(stackLayout16,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				189, 22);
			Xamarin.Forms.ScrollView ScrollView_Incomplete = new global::Xamarin.Forms.ScrollView();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(ScrollView_Incomplete,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				188, 18);
			Xamarin.Forms.Frame frame1 = new global::Xamarin.Forms.Frame();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(frame1,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				187, 14);
			Xamarin.Forms.StackLayout stackLayout17 = new global::Xamarin.Forms.StackLayout();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(stackLayout17,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				186, 10);
			Xamarin.Forms.ContentView popupIncompleteForms = new global::Xamarin.Forms.ContentView();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(popupIncompleteForms,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				185, 10);
			Xamarin.Forms.ActivityIndicator spinnerActivityIndicator = new global::Xamarin.Forms.ActivityIndicator();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(spinnerActivityIndicator,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				211, 22);
			Xamarin.Forms.Label Lbl_PleaseWait = new global::Xamarin.Forms.Label();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Lbl_PleaseWait,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				212, 22);
			Xamarin.Forms.StackLayout stackLayout18 = new global::Xamarin.Forms.StackLayout();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(stackLayout18,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				210, 22);
			Xamarin.Forms.Frame frame2 = new global::Xamarin.Forms.Frame();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(frame2,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				209, 18);
			Xamarin.Forms.StackLayout stackLayout19 = new global::Xamarin.Forms.StackLayout();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(stackLayout19,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				208, 14);
			Xamarin.Forms.ContentView Loading_activity = new global::Xamarin.Forms.ContentView();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(Loading_activity,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				207, 10);
			Xamarin.Forms.Grid grid = new global::Xamarin.Forms.Grid();
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(grid,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				19, 6);
			LoginPage loginPage = this;
			Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(loginPage,
				new global::System.Uri("demo_mode/LoginPage.xaml" + ";assembly=TorroTo", global::System.UriKind.RelativeOrAbsolute),
				2, 2);
			Xamarin.Forms.Internals.INameScope nameScope = Xamarin.Forms.Internals.NameScope.GetNameScope(loginPage) ?? new Xamarin.Forms.Internals.NameScope();
			Xamarin.Forms.Internals.NameScope.SetNameScope(loginPage, nameScope);
			void RegisterName(string name, Xamarin.Forms.Element element) {
				nameScope.RegisterName(name, element);
				if (element.StyleId == null)
					element.StyleId = name;
			}
			RegisterName("Custom_Navigation", Custom_Navigation);
			RegisterName("Lbl_Header", lbl_headerLabel);
			RegisterName("Btn_Sync", Btn_Sync);
			RegisterName("Lbl_AppName", Lbl_AppName);
			RegisterName("Entry_Mobile", Entry_Mobile);
			RegisterName("Stack_GenerateOTP", Stack_GenerateOTP);
			RegisterName("Lbl_OPT", Lbl_OPT);
			RegisterName("Entry_OTP", Entry_OTP);
			RegisterName("Stack_Login", Stack_Login);
			RegisterName("Lbl_Login", Lbl_Login);
			RegisterName("Lbl_Exit", Lbl_Exit);
			RegisterName("Stack_remberme", Stack_remberme);
			RegisterName("CheckBtn", CheckBtn);
			RegisterName("Lbl_RememberMe", Lbl_RememberMe);
			RegisterName("Stack_ResendOTP", Stack_ResendOTP);
			RegisterName("Lbl_ResendOTP", Lbl_ResendOTP);
			RegisterName("popupDetails", popupDetails);
			RegisterName("Lbl_Message", Lbl_Message);
			RegisterName("TryAgainBtn", TryAgainBtn);
			RegisterName("popupDetails_Verified", popupDetails_Verified);
			RegisterName("Lbl_Username", Lbl_Username);
			RegisterName("Lbl_StateName", Lbl_StateName);
			RegisterName("Lbl_DisName", Lbl_DisName);
			RegisterName("Lbl_CC", Lbl_CC);
			RegisterName("Btn_NotMe", Btn_NotMe);
			RegisterName("Btn_Continue", Btn_Continue);
			RegisterName("popupAlreadyLogin", popupAlreadyLogin);
			RegisterName("Lbl_AlreadyLogin", Lbl_AlreadyLogin);
			RegisterName("popupUnauthorized", popupUnauthorized);
			RegisterName("popupIncompleteForms", popupIncompleteForms);
			RegisterName("Lbl_IncompleteCountstring", Lbl_IncompleteCountstring);
			RegisterName("Loading_activity", Loading_activity);
			RegisterName("Lbl_PleaseWait", Lbl_PleaseWait);
			this.Custom_Navigation = Custom_Navigation;
			this.Lbl_Header = lbl_headerLabel;
			this.Btn_Sync = Btn_Sync;
			this.Lbl_AppName = Lbl_AppName;
			this.Entry_Mobile = Entry_Mobile;
			this.Stack_GenerateOTP = Stack_GenerateOTP;
			this.Lbl_OPT = Lbl_OPT;
			this.Entry_OTP = Entry_OTP;
			this.Stack_Login = Stack_Login;
			this.Lbl_Login = Lbl_Login;
			this.Lbl_Exit = Lbl_Exit;
			this.Stack_remberme = Stack_remberme;
			this.CheckBtn = CheckBtn;
			this.Lbl_RememberMe = Lbl_RememberMe;
			this.Stack_ResendOTP = Stack_ResendOTP;
			this.Lbl_ResendOTP = Lbl_ResendOTP;
			this.popupDetails = popupDetails;
			this.Lbl_Message = Lbl_Message;
			this.TryAgainBtn = TryAgainBtn;
			this.popupDetails_Verified = popupDetails_Verified;
			this.Lbl_Username = Lbl_Username;
			this.Lbl_StateName = Lbl_StateName;
			this.Lbl_DisName = Lbl_DisName;
			this.Lbl_CC = Lbl_CC;
			this.Btn_NotMe = Btn_NotMe;
			this.Btn_Continue = Btn_Continue;
			this.popupAlreadyLogin = popupAlreadyLogin;
			this.Lbl_AlreadyLogin = Lbl_AlreadyLogin;
			this.popupUnauthorized = popupUnauthorized;
			this.popupIncompleteForms = popupIncompleteForms;
			this.Lbl_IncompleteCountstring = Lbl_IncompleteCountstring;
			this.Loading_activity = Loading_activity;
			this.Lbl_PleaseWait = Lbl_PleaseWait;
			loginPage.SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
			loginPage.SetValue(Xamarin.Forms.Page.TitleProperty, "Login");
			loginPage.SetValue(Xamarin.Forms.Page.IconImageSourceProperty,
				new Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("More.png"));
			loginPage.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, Xamarin.Forms.Color.White);
			Custom_Navigation.SetValue(Xamarin.Forms.StackLayout.OrientationProperty,
				Xamarin.Forms.StackOrientation.Horizontal);
			Custom_Navigation.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty,
				Xamarin.Forms.LayoutOptions.FillAndExpand);
			Custom_Navigation.SetValue(Xamarin.Forms.View.VerticalOptionsProperty,
				Xamarin.Forms.LayoutOptions.CenterAndExpand);
			Custom_Navigation.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, Xamarin.Forms.Color.Transparent);
			Govt_iconImage.SetValue(Xamarin.Forms.Image.SourceProperty,
				new Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("Govt_ico.png"));
			Govt_iconImage.SetValue(Xamarin.Forms.View.VerticalOptionsProperty,
				Xamarin.Forms.LayoutOptions.CenterAndExpand);
			Custom_Navigation.Children.Add(Govt_iconImage);
			logoTitleStackLayout.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, Xamarin.Forms.Color.Transparent);
			logoTitleStackLayout.SetValue(Xamarin.Forms.StackLayout.OrientationProperty, Xamarin.Forms.StackOrientation.Vertical);
			logoTitleStackLayout.SetValue(Xamarin.Forms.View.VerticalOptionsProperty,
				Xamarin.Forms.LayoutOptions.FillAndExpand);
			logoTitleStackLayout.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty,
				Xamarin.Forms.LayoutOptions.FillAndExpand);
			logoTitleStackLayout.SetValue(Xamarin.Forms.StackLayout.SpacingProperty, 0.0);
			lbl_headerLabel.SetValue(Xamarin.Forms.Label.TextProperty, "RT-PCR Test of India");
			lbl_headerLabel.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.Black);
			lbl_headerLabel.SetValue(Xamarin.Forms.Label.FontSizeProperty, new
								global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("14"));
			lbl_headerLabel.SetValue(Xamarin.Forms.Label.FontAttributesProperty, new
								global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			lbl_headerLabel.SetValue(Xamarin.Forms.Label.HorizontalTextAlignmentProperty, new
								global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
			lbl_headerLabel.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			lbl_headerLabel.SetValue(Xamarin.Forms.Label.VerticalTextAlignmentProperty, new
								global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
			lbl_headerLabel.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.CenterAndExpand);
			logoTitleStackLayout.Children.Add(lbl_headerLabel);
			Custom_Navigation.Children.Add(logoTitleStackLayout);
			loginPage.SetValue(Xamarin.Forms.NavigationPage.TitleViewProperty, Custom_Navigation);
			Btn_Sync.SetValue(Xamarin.Forms.MenuItem.IconImageSourceProperty,
				new Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("Refresh_ico.png"));
			loginPage.ToolbarItems.Add(Btn_Sync);
			Lbl_OfflineDemoLabel.SetValue(Xamarin.Forms.Label.TextProperty, "-- DEMO MODE --");
			Lbl_OfflineDemoLabel.SetValue(Xamarin.Forms.Label.FontAttributesProperty, new
								global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			Lbl_OfflineDemoLabel.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.CenterAndExpand);
			Lbl_OfflineDemoLabel.SetValue(Xamarin.Forms.Label.HorizontalTextAlignmentProperty, new
								global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
			Lbl_OfflineDemoLabel.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.Red);

			login_popup.Children.Add(Lbl_OfflineDemoLabel);

			login_ScrollView.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			login_Frame.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
			login_Frame.SetValue(Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(10));
			login_Frame.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, Xamarin.Forms.Color.Transparent);
			login_Frame.SetValue(Xamarin.Forms.Frame.HasShadowProperty, false);
			login_Frame.SetValue(Xamarin.Forms.Frame.CornerRadiusProperty, 20.0f);
			Logo_icoImage.SetValue(Xamarin.Forms.Image.SourceProperty,
				new Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("Logo_ico.png"));
			Logo_icoImage.SetValue(Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(6));
			Logo_icoImage.SetValue(Xamarin.Forms.VisualElement.WidthRequestProperty, 200.0);
			Logo_icoImage.SetValue(Xamarin.Forms.VisualElement.HeightRequestProperty, 200.0);
			login_stackLayout.Children.Add(Logo_icoImage);

			Lbl_AppName.SetValue(Xamarin.Forms.Label.TextProperty, "RT-PCR");
			Lbl_AppName.SetValue(Xamarin.Forms.VisualElement.IsVisibleProperty, true);
			Lbl_AppName.SetValue(Xamarin.Forms.Label.FontAttributesProperty, new
								global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			Lbl_AppName.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.CenterAndExpand);
			Lbl_AppName.SetValue(Xamarin.Forms.Label.HorizontalTextAlignmentProperty, new
								global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
			Lbl_AppName.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.Black);
			login_stackLayout.Children.Add(Lbl_AppName);
			Entry_Mobile.SetValue(Xamarin.Forms.Entry.PlaceholderProperty, "Enter Mobile No.");
			Entry_Mobile.SetValue(Xamarin.Forms.InputView.MaxLengthProperty, 10);
			Entry_Mobile.SetValue(Xamarin.Forms.InputView.KeyboardProperty, new
								global::Xamarin.Forms.KeyboardTypeConverter().ConvertFromInvariantString("Telephone"));
			((global::Xamarin.Forms.Entry)Entry_Mobile).TextChanged += this.Entry_Mobile_TextChanged;
			Entry_Mobile.SetValue(Xamarin.Forms.Entry.IsTextPredictionEnabledProperty, false);
			login_stackLayout.Children.Add(Entry_Mobile);
			Stack_GenerateOTP.SetValue(Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(0));
			Stack_GenerateOTP.SetValue(Xamarin.Forms.Frame.HasShadowProperty, false);
			Stack_GenerateOTP.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty,
				new global::Xamarin.Forms.Color(0, 0.5215686559677124, 0.6980392336845398, 1));
			Stack_GenerateOTP.SetValue(Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(10, 0, 10, 0));
			Stack_GenerateOTP.SetValue(Xamarin.Forms.Frame.CornerRadiusProperty, 20.0f);
			Stack_GenerateOTP.SetValue(Xamarin.Forms.VisualElement.IsVisibleProperty, true);
			stackLayout.SetValue(Xamarin.Forms.StackLayout.OrientationProperty, Xamarin.Forms.StackOrientation.Horizontal);
			stackLayout.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			tapGestureRecognizer.Tapped += this.GenerateOTPBtn;
			tapGestureRecognizer.SetValue(Xamarin.Forms.TapGestureRecognizer.NumberOfTapsRequiredProperty, 1);
			stackLayout.GestureRecognizers.Add(tapGestureRecognizer);
			Lbl_OPT.SetValue(Xamarin.Forms.Label.TextProperty, "Get OTP");
			Lbl_OPT.SetValue(Xamarin.Forms.Label.PaddingProperty, new global::Xamarin.Forms.Thickness(10));
			Lbl_OPT.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.CenterAndExpand);
			Lbl_OPT.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.White);
			Lbl_OPT.SetValue(Xamarin.Forms.Label.FontSizeProperty, new
								global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("Default"));
			Lbl_OPT.SetValue(Xamarin.Forms.Label.FontAttributesProperty, new
								global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			Lbl_OPT.SetValue(Xamarin.Forms.Label.VerticalTextAlignmentProperty, new
								global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
			stackLayout.Children.Add(Lbl_OPT);
			Stack_GenerateOTP.SetValue(Xamarin.Forms.ContentView.ContentProperty, stackLayout);
			login_stackLayout.Children.Add(Stack_GenerateOTP);
			Entry_OTP.SetValue(Xamarin.Forms.Entry.PlaceholderProperty, "Enter OTP");
			Entry_OTP.SetValue(Xamarin.Forms.Entry.IsPasswordProperty, false);
			Entry_OTP.SetValue(Xamarin.Forms.Entry.IsTextPredictionEnabledProperty, false);
			Entry_OTP.SetValue(Xamarin.Forms.InputView.MaxLengthProperty, 6);
			Entry_OTP.SetValue(Xamarin.Forms.VisualElement.IsVisibleProperty, false);
			((global::Xamarin.Forms.Entry)Entry_OTP).TextChanged += this.Entry_OTP_TextChanged;
			Entry_OTP.SetValue(Xamarin.Forms.InputView.KeyboardProperty, new
								global::Xamarin.Forms.KeyboardTypeConverter().ConvertFromInvariantString("Numeric"));
			login_stackLayout.Children.Add(Entry_OTP);
			Stack_Login.SetValue(Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(0));
			Stack_Login.SetValue(Xamarin.Forms.Frame.HasShadowProperty, false);
			Stack_Login.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty,
				new global::Xamarin.Forms.Color(0, 0.5215686559677124, 0.6980392336845398, 1));
			Stack_Login.SetValue(Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(10, 0, 10, 0));
			Stack_Login.SetValue(Xamarin.Forms.Frame.CornerRadiusProperty, 20.0f);
			Stack_Login.SetValue(Xamarin.Forms.VisualElement.IsVisibleProperty, false);
			stackLayout2.SetValue(Xamarin.Forms.StackLayout.OrientationProperty, Xamarin.Forms.StackOrientation.Horizontal);
			stackLayout2.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			tapGestureRecognizer1.Tapped += this.LoginBtn;
			tapGestureRecognizer1.SetValue(Xamarin.Forms.TapGestureRecognizer.NumberOfTapsRequiredProperty, 1);
			stackLayout2.GestureRecognizers.Add(tapGestureRecognizer1);
			Lbl_Login.SetValue(Xamarin.Forms.Label.TextProperty, "Login");
			Lbl_Login.SetValue(Xamarin.Forms.Label.PaddingProperty, new global::Xamarin.Forms.Thickness(10));
			Lbl_Login.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.CenterAndExpand);
			Lbl_Login.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.White);
			Lbl_Login.SetValue(Xamarin.Forms.Label.FontSizeProperty, new
								global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("Default"));
			Lbl_Login.SetValue(Xamarin.Forms.Label.FontAttributesProperty, new
								global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			Lbl_Login.SetValue(Xamarin.Forms.Label.VerticalTextAlignmentProperty, new
								global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
			stackLayout2.Children.Add(Lbl_Login);
			Stack_Login.SetValue(Xamarin.Forms.ContentView.ContentProperty, stackLayout2);
			login_stackLayout.Children.Add(Stack_Login);
			Stack_ExitBtn.SetValue(Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(0));
			Stack_ExitBtn.SetValue(Xamarin.Forms.Frame.HasShadowProperty, false);
			Stack_ExitBtn.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, Xamarin.Forms.Color.Silver);
			Stack_ExitBtn.SetValue(Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(10, 10, 10, 0));
			Stack_ExitBtn.SetValue(Xamarin.Forms.Frame.CornerRadiusProperty, 20.0f);
			stackLayout1.SetValue(Xamarin.Forms.StackLayout.OrientationProperty, Xamarin.Forms.StackOrientation.Horizontal);
			stackLayout1.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			tapGestureRecognizer2.Tapped += this.ExitBtn;
			tapGestureRecognizer2.SetValue(Xamarin.Forms.TapGestureRecognizer.NumberOfTapsRequiredProperty, 1);
			stackLayout1.GestureRecognizers.Add(tapGestureRecognizer2);
			Lbl_Exit.SetValue(Xamarin.Forms.Label.TextProperty, "Exit");
			Lbl_Exit.SetValue(Xamarin.Forms.Label.PaddingProperty, new global::Xamarin.Forms.Thickness(10));
			Lbl_Exit.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.CenterAndExpand);
			Lbl_Exit.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.Black);
			Lbl_Exit.SetValue(Xamarin.Forms.Label.FontSizeProperty, new
								global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("Default"));
			Lbl_Exit.SetValue(Xamarin.Forms.Label.FontAttributesProperty, new
								global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			Lbl_Exit.SetValue(Xamarin.Forms.Label.VerticalTextAlignmentProperty, new
								global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
			stackLayout1.Children.Add(Lbl_Exit);
			Stack_ExitBtn.SetValue(Xamarin.Forms.ContentView.ContentProperty, stackLayout1);
			login_stackLayout.Children.Add(Stack_ExitBtn);
			Stack_remberme.SetValue(Xamarin.Forms.StackLayout.OrientationProperty, Xamarin.Forms.StackOrientation.Horizontal);
			Stack_remberme.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.CenterAndExpand);
			Stack_remberme.SetValue(Xamarin.Forms.VisualElement.IsVisibleProperty, false);
			CheckBtn.SetValue(Xamarin.Forms.CheckBox.IsCheckedProperty, true);
			CheckBtn.SetValue(Xamarin.Forms.CheckBox.ColorProperty,
				new global::Xamarin.Forms.Color(0, 0.5215686559677124, 0.6980392336845398, 1));
			Stack_remberme.Children.Add(CheckBtn);
			Lbl_RememberMe.SetValue(Xamarin.Forms.Label.TextProperty, "Remember me On This Device");
			Lbl_RememberMe.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.Black);
			Lbl_RememberMe.SetValue(Xamarin.Forms.Label.VerticalTextAlignmentProperty, new
								global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
			Stack_remberme.Children.Add(Lbl_RememberMe);
			login_stackLayout.Children.Add(Stack_remberme);
			login_Frame.SetValue(Xamarin.Forms.ContentView.ContentProperty, login_stackLayout);
			login_ScrollView.Content = login_Frame;
			login_popup.Children.Add(login_ScrollView);
			stackLayout3.SetValue(Xamarin.Forms.StackLayout.OrientationProperty, Xamarin.Forms.StackOrientation.Vertical);
			messageLabel.SetValue(Xamarin.Forms.Label.TextProperty, "This App is meant to be used by registered collection centres in India. The Sample Collector authorized by collection centre will use mobile number to login.");
			messageLabel.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.Black);
			messageLabel.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			messageLabel.SetValue(Xamarin.Forms.Label.HorizontalTextAlignmentProperty, new
		global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
			messageLabel.SetValue(Xamarin.Forms.Label.FontSizeProperty, new
		global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("Default"));
			stackLayout3.Children.Add(messageLabel);
			Stack_ResendOTP.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, new global::Xamarin.Forms.Color(0, 0.5215686559677124, 0.6980392336845398, 1));
			Stack_ResendOTP.SetValue(Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(0));
			Stack_ResendOTP.SetValue(Xamarin.Forms.VisualElement.IsVisibleProperty, true);
			TryAgain_stackLayout.SetValue(Xamarin.Forms.StackLayout.OrientationProperty, Xamarin.Forms.StackOrientation.Horizontal);
			TryAgain_stackLayout.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
			tapGestureRecognizer3.Tapped += this.ResendOtpBtn;
			tapGestureRecognizer3.SetValue(Xamarin.Forms.TapGestureRecognizer.NumberOfTapsRequiredProperty, 1);
			TryAgain_stackLayout.GestureRecognizers.Add(tapGestureRecognizer3);
			Lbl_ResendOTP.SetValue(Xamarin.Forms.Label.TextProperty, "Resend OTP");
			Lbl_ResendOTP.SetValue(Xamarin.Forms.Label.PaddingProperty, new global::Xamarin.Forms.Thickness(10));
			Lbl_ResendOTP.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.White);
			Lbl_ResendOTP.SetValue(Xamarin.Forms.Label.FontAttributesProperty, new
		global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			Lbl_ResendOTP.SetValue(Xamarin.Forms.Label.FontSizeProperty, new
		global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("Default"));
			Lbl_ResendOTP.SetValue(Xamarin.Forms.Label.VerticalTextAlignmentProperty, new
		global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
			TryAgain_stackLayout.Children.Add(Lbl_ResendOTP);
			Stack_ResendOTP.SetValue(Xamarin.Forms.ContentView.ContentProperty, TryAgain_stackLayout);
			stackLayout3.Children.Add(Stack_ResendOTP);
			login_popup.Children.Add(stackLayout3);
			grid.Children.Add(login_popup);
			popupDetails.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, new global::Xamarin.Forms.Color(0.501960813999176, 0.501960813999176, 0.501960813999176, 0.7529411911964417));
			popupDetails.SetValue(Xamarin.Forms.Layout.PaddingProperty, new
								global::Xamarin.Forms.Thickness(40, 40));
			popupDetails.SetValue(Xamarin.Forms.VisualElement.IsVisibleProperty, false);
			popupDetails.SetValue(Xamarin.Forms.AbsoluteLayout.LayoutBoundsProperty, new
								global::Xamarin.Forms.Rectangle(0.0, 0.0, 1.0, 1.0));
			popupDetails.SetValue(Xamarin.Forms.AbsoluteLayout.LayoutFlagsProperty, Xamarin.Forms.AbsoluteLayoutFlags.All);
			popup_stackLayout.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
			popup_stackLayout.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
			Stack_MessageVerify.SetValue(Xamarin.Forms.Frame.BorderColorProperty,
				new global::Xamarin.Forms.Color(0, 0.5215686559677124, 0.6980392336845398, 1));
			Stack_MessageVerify.SetValue(Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(2));
			Stack_MessageVerify.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout4.SetValue(Xamarin.Forms.StackLayout.OrientationProperty, Xamarin.Forms.StackOrientation.Vertical);
			stackLayout4.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout4.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, Xamarin.Forms.Color.White);
			stackLayout4.SetValue(Xamarin.Forms.StackLayout.SpacingProperty, 8.0);
			stackLayout4.SetValue(Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(6));
			Lbl_PopupHeader.SetValue(Xamarin.Forms.Label.TextProperty, "LOGIN FAILURE");
			Lbl_PopupHeader.SetValue(Xamarin.Forms.Label.TextColorProperty,
				new global::Xamarin.Forms.Color(0, 0.5215686559677124, 0.6980392336845398, 1));
			Lbl_PopupHeader.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.CenterAndExpand);
			Lbl_PopupHeader.SetValue(Xamarin.Forms.Label.FontAttributesProperty, new
								global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			Lbl_PopupHeader.SetValue(Xamarin.Forms.Label.FontSizeProperty, new
								global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("Default"));
			stackLayout4.Children.Add(Lbl_PopupHeader);
			boxView.SetValue(Xamarin.Forms.VisualElement.HeightRequestProperty, 2.0);
			boxView.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty,
				new global::Xamarin.Forms.Color(0, 0.5215686559677124, 0.6980392336845398, 1));
			boxView.SetValue(Xamarin.Forms.VisualElement.WidthRequestProperty, 1000.0);
			boxView.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout4.Children.Add(boxView);
			popupImage.SetValue(Xamarin.Forms.Image.SourceProperty,
				new Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("Error_icon"));
			popupImage.SetValue(Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(30));
			stackLayout4.Children.Add(popupImage);
			Lbl_Message.SetValue(Xamarin.Forms.Label.TextProperty, "User is not authorized");
			Lbl_Message.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.CenterAndExpand);
			Lbl_Message.SetValue(Xamarin.Forms.Label.FontAttributesProperty, new
								global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			Lbl_Message.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.Black);
			Lbl_Message.SetValue(Xamarin.Forms.Label.FontSizeProperty, new
								global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("Default"));
			stackLayout4.Children.Add(Lbl_Message);
			boxView1.SetValue(Xamarin.Forms.VisualElement.HeightRequestProperty, 2.0);
			boxView1.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty,
				new global::Xamarin.Forms.Color(0, 0.5215686559677124, 0.6980392336845398, 1));
			boxView1.SetValue(Xamarin.Forms.VisualElement.WidthRequestProperty, 1000.0);
			boxView1.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout4.Children.Add(boxView1);
			stackLayout5.SetValue(Xamarin.Forms.StackLayout.OrientationProperty, Xamarin.Forms.StackOrientation.Horizontal);
			stackLayout5.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			Btn_HideMessageVerify.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, Xamarin.Forms.Color.Silver);
			Btn_HideMessageVerify.SetValue(Xamarin.Forms.Button.TextColorProperty, Xamarin.Forms.Color.Black);
			Btn_HideMessageVerify.SetValue(Xamarin.Forms.Button.FontAttributesProperty, new
								global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			((global::Xamarin.Forms.Button)Btn_HideMessageVerify).Clicked += this.ExitBtn;
			Btn_HideMessageVerify.SetValue(Xamarin.Forms.Button.TextProperty, "Exit");
			Btn_HideMessageVerify.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout5.Children.Add(Btn_HideMessageVerify);
			TryAgainBtn.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty,
				new global::Xamarin.Forms.Color(0, 0.5215686559677124, 0.6980392336845398, 1));
			TryAgainBtn.SetValue(Xamarin.Forms.Button.TextColorProperty, Xamarin.Forms.Color.White);
			TryAgainBtn.SetValue(Xamarin.Forms.Button.FontAttributesProperty, new
								global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			((global::Xamarin.Forms.Button)TryAgainBtn).Clicked += this.TryAgainBtn_Clicked;
			TryAgainBtn.SetValue(Xamarin.Forms.Button.TextProperty, "Try Again");
			TryAgainBtn.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout5.Children.Add(TryAgainBtn);
			stackLayout4.Children.Add(stackLayout5);
			scrollView1.Content = stackLayout4;
			Stack_MessageVerify.SetValue(Xamarin.Forms.ContentView.ContentProperty, scrollView1);
			popup_stackLayout.Children.Add(Stack_MessageVerify);
			popupDetails.SetValue(Xamarin.Forms.ContentView.ContentProperty, popup_stackLayout);
			grid.Children.Add(popupDetails);
			popupDetails_Verified.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, new global::Xamarin.Forms.Color(0.501960813999176, 0.501960813999176, 0.501960813999176, 0.7529411911964417));
			popupDetails_Verified.SetValue(Xamarin.Forms.Layout.PaddingProperty, new
								global::Xamarin.Forms.Thickness(40, 40));
			popupDetails_Verified.SetValue(Xamarin.Forms.VisualElement.IsVisibleProperty, false);
			popupDetails_Verified.SetValue(Xamarin.Forms.AbsoluteLayout.LayoutBoundsProperty, new
								global::Xamarin.Forms.Rectangle(0.0, 0.0, 1.0, 1.0));
			popupDetails_Verified.SetValue(Xamarin.Forms.AbsoluteLayout.LayoutFlagsProperty, Xamarin.Forms.AbsoluteLayoutFlags.All);
			stackLayout9.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
			stackLayout9.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
			frame.SetValue(Xamarin.Forms.Frame.BorderColorProperty,
				new global::Xamarin.Forms.Color(0, 0.5215686559677124, 0.6980392336845398, 1));
			frame.SetValue(Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(2));
			frame.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout6.SetValue(Xamarin.Forms.StackLayout.OrientationProperty, Xamarin.Forms.StackOrientation.Vertical);
			stackLayout6.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout6.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, Xamarin.Forms.Color.White);
			stackLayout6.SetValue(Xamarin.Forms.StackLayout.SpacingProperty, 8.0);
			stackLayout6.SetValue(Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(6));
			Lbl_User.SetValue(Xamarin.Forms.Label.TextProperty, "Confirm Your Details!");
			Lbl_User.SetValue(Xamarin.Forms.Label.TextColorProperty,
				new global::Xamarin.Forms.Color(0, 0.5215686559677124, 0.6980392336845398, 1));
			Lbl_User.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.CenterAndExpand);
			Lbl_User.SetValue(Xamarin.Forms.Label.FontAttributesProperty, new
								global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			Lbl_User.SetValue(Xamarin.Forms.Label.FontSizeProperty, new
								global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("Default"));
			stackLayout6.Children.Add(Lbl_User);
			boxView2.SetValue(Xamarin.Forms.VisualElement.HeightRequestProperty, 2.0);
			boxView2.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty,
				new global::Xamarin.Forms.Color(0, 0.5215686559677124, 0.6980392336845398, 1));
			boxView2.SetValue(Xamarin.Forms.VisualElement.WidthRequestProperty, 1000.0);
			boxView2.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout6.Children.Add(boxView2);
			Verify_icoImage.SetValue(Xamarin.Forms.Image.SourceProperty,
				new Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("Verify_ico.png"));
			Verify_icoImage.SetValue(Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(10));
			stackLayout6.Children.Add(Verify_icoImage);
			Lbl_VerifyLabel.SetValue(Xamarin.Forms.Label.TextProperty, "Details are as per record shared by District Administration/Health authorities. Please contact District authorities for any change.");
			Lbl_VerifyLabel.SetValue(Xamarin.Forms.Label.TextColorProperty,
				new global::Xamarin.Forms.Color(0, 0.5215686559677124, 0.6980392336845398, 1));
			Lbl_VerifyLabel.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			Lbl_VerifyLabel.SetValue(Xamarin.Forms.Label.HorizontalTextAlignmentProperty, new
								global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
			Lbl_VerifyLabel.SetValue(Xamarin.Forms.Label.FontSizeProperty, new
								global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("Default"));
			stackLayout6.Children.Add(Lbl_VerifyLabel);
			boxView3.SetValue(Xamarin.Forms.VisualElement.HeightRequestProperty, 2.0);
			boxView3.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty,
				new global::Xamarin.Forms.Color(0, 0.5215686559677124, 0.6980392336845398, 1));
			boxView3.SetValue(Xamarin.Forms.VisualElement.WidthRequestProperty, 1000.0);
			boxView3.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout6.Children.Add(boxView3);
			Lbl_Name_Head.SetValue(Xamarin.Forms.Label.TextProperty, "Name");
			Lbl_Name_Head.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			Lbl_Name_Head.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.Black);
			Lbl_Name_Head.SetValue(Xamarin.Forms.Label.FontSizeProperty, new
								global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("Default"));
			stackLayout6.Children.Add(Lbl_Name_Head);
			Lbl_Username.SetValue(Xamarin.Forms.Label.TextProperty, "");
			Lbl_Username.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.Fill);
			Lbl_Username.SetValue(Xamarin.Forms.Label.FontAttributesProperty, new
								global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			Lbl_Username.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.Black);
			Lbl_Username.SetValue(Xamarin.Forms.Label.FontSizeProperty, new
								global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("Default"));
			stackLayout6.Children.Add(Lbl_Username);
			Lbl_State_Head.SetValue(Xamarin.Forms.Label.TextProperty, "State");
			Lbl_State_Head.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			Lbl_State_Head.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.Black);
			Lbl_State_Head.SetValue(Xamarin.Forms.Label.FontSizeProperty, new
								global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("Default"));
			stackLayout6.Children.Add(Lbl_State_Head);
			Lbl_StateName.SetValue(Xamarin.Forms.Label.TextProperty, "");
			Lbl_StateName.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.Fill);
			Lbl_StateName.SetValue(Xamarin.Forms.Label.FontAttributesProperty, new
								global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			Lbl_StateName.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.Black);
			Lbl_StateName.SetValue(Xamarin.Forms.Label.FontSizeProperty, new
								global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("Default"));
			stackLayout6.Children.Add(Lbl_StateName);
			Lbl_Dis_Head.SetValue(Xamarin.Forms.Label.TextProperty, "District");
			Lbl_Dis_Head.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			Lbl_Dis_Head.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.Black);
			Lbl_Dis_Head.SetValue(Xamarin.Forms.Label.FontSizeProperty, new
								global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("Default"));
			stackLayout6.Children.Add(Lbl_Dis_Head);
			Lbl_DisName.SetValue(Xamarin.Forms.Label.TextProperty, "");
			Lbl_DisName.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.Fill);
			Lbl_DisName.SetValue(Xamarin.Forms.Label.FontAttributesProperty, new
								global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			Lbl_DisName.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.Black);
			Lbl_DisName.SetValue(Xamarin.Forms.Label.FontSizeProperty, new
								global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("Default"));
			stackLayout6.Children.Add(Lbl_DisName);
			Lbl_CC_Head.SetValue(Xamarin.Forms.Label.TextProperty, "Collection Centre");
			Lbl_CC_Head.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			Lbl_CC_Head.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.Black);
			Lbl_CC_Head.SetValue(Xamarin.Forms.Label.FontSizeProperty, new
								global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("Default"));
			stackLayout6.Children.Add(Lbl_CC_Head);
			Lbl_CC.SetValue(Xamarin.Forms.Label.TextProperty, "");
			Lbl_CC.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.Fill);
			Lbl_CC.SetValue(Xamarin.Forms.Label.FontAttributesProperty, new
								global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			Lbl_CC.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.Black);
			Lbl_CC.SetValue(Xamarin.Forms.Label.FontSizeProperty, new
								global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("Default"));
			stackLayout6.Children.Add(Lbl_CC);
			boxView8.SetValue(Xamarin.Forms.VisualElement.HeightRequestProperty, 2.0);
			boxView8.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty,
				new global::Xamarin.Forms.Color(0, 0.5215686559677124, 0.6980392336845398, 1));
			boxView8.SetValue(Xamarin.Forms.VisualElement.WidthRequestProperty, 1000.0);
			boxView8.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout6.Children.Add(boxView8);
			ScrollView_Alert.Content = stackLayout6;
			stackLayout8.Children.Add(ScrollView_Alert);
			stackLayout7.SetValue(Xamarin.Forms.StackLayout.OrientationProperty, Xamarin.Forms.StackOrientation.Horizontal);
			stackLayout7.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			Btn_NotMe.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty,
				new global::Xamarin.Forms.Color(0, 0.5215686559677124, 0.6980392336845398, 1));
			Btn_NotMe.SetValue(Xamarin.Forms.Button.TextColorProperty, Xamarin.Forms.Color.White);
			Btn_NotMe.SetValue(Xamarin.Forms.Button.FontAttributesProperty, new
								global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			((global::Xamarin.Forms.Button)Btn_NotMe).Clicked += this.Btn_NotMe_Clicked;
			Btn_NotMe.SetValue(Xamarin.Forms.Button.TextProperty, "Not Me!");
			Btn_NotMe.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout7.Children.Add(Btn_NotMe);
			Btn_Continue.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty,
				new global::Xamarin.Forms.Color(0, 0.5215686559677124, 0.6980392336845398, 1));
			Btn_Continue.SetValue(Xamarin.Forms.Button.TextColorProperty, Xamarin.Forms.Color.White);
			Btn_Continue.SetValue(Xamarin.Forms.Button.FontAttributesProperty, new
								global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			((global::Xamarin.Forms.Button)Btn_Continue).Clicked += this.Btn_Continue_Clicked;
			Btn_Continue.SetValue(Xamarin.Forms.Button.TextProperty, "Confirm");
			Btn_Continue.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout7.Children.Add(Btn_Continue);
			stackLayout8.Children.Add(stackLayout7);
			frame.SetValue(Xamarin.Forms.ContentView.ContentProperty, stackLayout8);
			stackLayout9.Children.Add(frame);
			popupDetails_Verified.SetValue(Xamarin.Forms.ContentView.ContentProperty, stackLayout9);
			grid.Children.Add(popupDetails_Verified);
			popupAlreadyLogin.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, new global::Xamarin.Forms.Color(0.501960813999176, 0.501960813999176, 0.501960813999176, 0.7529411911964417));
			popupAlreadyLogin.SetValue(Xamarin.Forms.Layout.PaddingProperty, new
								global::Xamarin.Forms.Thickness(40, 40));
			popupAlreadyLogin.SetValue(Xamarin.Forms.VisualElement.IsVisibleProperty, false);
			popupAlreadyLogin.SetValue(Xamarin.Forms.AbsoluteLayout.LayoutBoundsProperty, new
								global::Xamarin.Forms.Rectangle(0.0, 0.0, 1.0, 1.0));
			popupAlreadyLogin.SetValue(Xamarin.Forms.AbsoluteLayout.LayoutFlagsProperty, Xamarin.Forms.AbsoluteLayoutFlags.All);
			stackLayout13.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
			stackLayout13.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
			Stack_AlreadyLoginMessageVerify.SetValue(Xamarin.Forms.Frame.BorderColorProperty,
				new global::Xamarin.Forms.Color(0, 0.5215686559677124, 0.6980392336845398, 1));
			Stack_AlreadyLoginMessageVerify.SetValue(Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(2));
			Stack_AlreadyLoginMessageVerify.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout12.SetValue(Xamarin.Forms.StackLayout.OrientationProperty, Xamarin.Forms.StackOrientation.Vertical);
			stackLayout12.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout12.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, Xamarin.Forms.Color.White);
			stackLayout12.SetValue(Xamarin.Forms.StackLayout.SpacingProperty, 8.0);
			stackLayout12.SetValue(Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(6));
			Lbl_AlreadyLoginHeader.SetValue(Xamarin.Forms.Label.TextProperty, "LOGIN FAILURE");
			Lbl_AlreadyLoginHeader.SetValue(Xamarin.Forms.Label.TextColorProperty, new global::Xamarin.Forms.Color(0, 0.5215686559677124, 0.6980392336845398, 1));
			Lbl_AlreadyLoginHeader.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.CenterAndExpand);
			Lbl_AlreadyLoginHeader.SetValue(Xamarin.Forms.Label.FontAttributesProperty, new
								global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			Lbl_AlreadyLoginHeader.SetValue(Xamarin.Forms.Label.FontSizeProperty, new
								global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("Default"));
			stackLayout12.Children.Add(Lbl_AlreadyLoginHeader);
			boxView4.SetValue(Xamarin.Forms.VisualElement.HeightRequestProperty, 2.0);
			boxView4.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, new global::Xamarin.Forms.Color(0, 0.5215686559677124, 0.6980392336845398, 1));
			boxView4.SetValue(Xamarin.Forms.VisualElement.WidthRequestProperty, 1000.0);
			boxView4.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout12.Children.Add(boxView4);
			Error_iconImage.SetValue(Xamarin.Forms.Image.SourceProperty,
				new Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("Error_icon.png"));
			Error_iconImage.SetValue(Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(10));
			stackLayout12.Children.Add(Error_iconImage);
			Lbl_AlreadyLogin.SetValue(Xamarin.Forms.Label.TextProperty, "User is not authorized");
			Lbl_AlreadyLogin.SetValue(Xamarin.Forms.Label.HorizontalTextAlignmentProperty,
				new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
			Lbl_AlreadyLogin.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.Start);
			Lbl_AlreadyLogin.SetValue(Xamarin.Forms.Label.FontAttributesProperty, new
								global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			Lbl_AlreadyLogin.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.Black);
			Lbl_AlreadyLogin.SetValue(Xamarin.Forms.Label.FontSizeProperty, new
								global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("Default"));
			stackLayout12.Children.Add(Lbl_AlreadyLogin);
			boxView5.SetValue(Xamarin.Forms.VisualElement.HeightRequestProperty, 2.0);
			boxView5.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, new global::Xamarin.Forms.Color(0, 0.5215686559677124, 0.6980392336845398, 1));
			boxView5.SetValue(Xamarin.Forms.VisualElement.WidthRequestProperty, 1000.0);
			boxView5.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout12.Children.Add(boxView5);
			stackLayout10.SetValue(Xamarin.Forms.StackLayout.OrientationProperty, Xamarin.Forms.StackOrientation.Horizontal);
			stackLayout10.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			Btn_AlreadyLoginExit.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, Xamarin.Forms.Color.Silver);
			Btn_AlreadyLoginExit.SetValue(Xamarin.Forms.Button.TextColorProperty, Xamarin.Forms.Color.Black);
			Btn_AlreadyLoginExit.SetValue(Xamarin.Forms.Button.FontAttributesProperty,
				new global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			((global::Xamarin.Forms.Button)Btn_AlreadyLoginExit).Clicked += this.AlreadyLoginExitBtn;
			Btn_AlreadyLoginExit.SetValue(Xamarin.Forms.Button.TextProperty, "Close");
			Btn_AlreadyLoginExit.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout10.Children.Add(Btn_AlreadyLoginExit);
			Btn_AlreadyLoginCountinue.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, new global::Xamarin.Forms.Color(0, 0.5215686559677124, 0.6980392336845398, 1));
			Btn_AlreadyLoginCountinue.SetValue(Xamarin.Forms.Button.TextColorProperty, Xamarin.Forms.Color.White);
			Btn_AlreadyLoginCountinue.SetValue(Xamarin.Forms.Button.FontAttributesProperty,
				new global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			((global::Xamarin.Forms.Button)Btn_AlreadyLoginCountinue).Clicked += this.AlreadyLoginContinueBtn;
			Btn_AlreadyLoginCountinue.SetValue(Xamarin.Forms.Button.TextProperty, "Continue");
			Btn_AlreadyLoginCountinue.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout10.Children.Add(Btn_AlreadyLoginCountinue);
			stackLayout12.Children.Add(stackLayout10);
			ScrollView_AlreadyLogin.Content = stackLayout12;
			Stack_AlreadyLoginMessageVerify.SetValue(Xamarin.Forms.ContentView.ContentProperty, ScrollView_AlreadyLogin);
			stackLayout13.Children.Add(Stack_AlreadyLoginMessageVerify);
			popupAlreadyLogin.SetValue(Xamarin.Forms.ContentView.ContentProperty, stackLayout13);
			grid.Children.Add(popupAlreadyLogin);
			popupUnauthorized.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, new global::Xamarin.Forms.Color(0.501960813999176, 0.501960813999176, 0.501960813999176, 0.7529411911964417));
			popupUnauthorized.SetValue(Xamarin.Forms.Layout.PaddingProperty, new
								global::Xamarin.Forms.Thickness(40, 40));
			popupUnauthorized.SetValue(Xamarin.Forms.VisualElement.IsVisibleProperty, false);
			popupUnauthorized.SetValue(Xamarin.Forms.AbsoluteLayout.LayoutBoundsProperty, new
								global::Xamarin.Forms.Rectangle(0.0, 0.0, 1.0, 1.0));
			popupUnauthorized.SetValue(Xamarin.Forms.AbsoluteLayout.LayoutFlagsProperty, Xamarin.Forms.AbsoluteLayoutFlags.All);
			stackLayout14.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
			stackLayout14.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
			Stack_Message2.SetValue(Xamarin.Forms.Frame.BorderColorProperty,
				new global::Xamarin.Forms.Color(0, 0.5215686559677124, 0.6980392336845398, 1));
			Stack_Message2.SetValue(Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(2));
			Stack_Message2.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout1Copy.SetValue(Xamarin.Forms.StackLayout.OrientationProperty, Xamarin.Forms.StackOrientation.Vertical);
			stackLayout1Copy.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout1Copy.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, Xamarin.Forms.Color.White);
			stackLayout1Copy.SetValue(Xamarin.Forms.StackLayout.SpacingProperty, 8.0);
			stackLayout1Copy.SetValue(Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(6));
			Lbl_ErrorMessageString.SetValue(Xamarin.Forms.Label.TextProperty, "LOGIN FAILURE");
			Lbl_ErrorMessageString.SetValue(Xamarin.Forms.Label.TextColorProperty,
				new global::Xamarin.Forms.Color(0, 0.5215686559677124, 0.6980392336845398, 1));
			Lbl_ErrorMessageString.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.CenterAndExpand);
			Lbl_ErrorMessageString.SetValue(Xamarin.Forms.Label.FontAttributesProperty, new
								global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			Lbl_ErrorMessageString.SetValue(Xamarin.Forms.Label.FontSizeProperty, new
								global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("Default"));
			stackLayout1Copy.Children.Add(Lbl_ErrorMessageString);
			boxView6.SetValue(Xamarin.Forms.VisualElement.HeightRequestProperty, 2.0);
			boxView6.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty,
				new global::Xamarin.Forms.Color(0, 0.5215686559677124, 0.6980392336845398, 1));
			boxView6.SetValue(Xamarin.Forms.VisualElement.WidthRequestProperty, 1000.0);
			boxView6.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout1Copy.Children.Add(boxView6);
			image.SetValue(Xamarin.Forms.Image.SourceProperty,
				new Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("Error_icon.png"));
			image.SetValue(Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(10));
			stackLayout1Copy.Children.Add(image);
			Lbl_ErrorMessageLabel2.SetValue(Xamarin.Forms.Label.TextProperty, "According to our record you are not registered with us. You can check your mobile number Authorization and Collection Centre details along with registration procedure at");
			Lbl_ErrorMessageLabel2.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.CenterAndExpand);
			Lbl_ErrorMessageLabel2.SetValue(Xamarin.Forms.Label.FontAttributesProperty, new
								global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			Lbl_ErrorMessageLabel2.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.Black);
			Lbl_ErrorMessageLabel2.SetValue(Xamarin.Forms.Label.FontSizeProperty, new
								global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("Default"));
			stackLayout1Copy.Children.Add(Lbl_ErrorMessageLabel2);
			Btn_VisitPortal.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty,
				new global::Xamarin.Forms.Color(0, 0.5215686559677124, 0.6980392336845398, 1));
			Btn_VisitPortal.SetValue(Xamarin.Forms.Button.TextColorProperty, Xamarin.Forms.Color.White);
			Btn_VisitPortal.SetValue(Xamarin.Forms.Button.FontAttributesProperty, new
								global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			((global::Xamarin.Forms.Button)Btn_VisitPortal).Clicked += this.VisitPortalBtn;
			Btn_VisitPortal.SetValue(Xamarin.Forms.Button.TextProperty, "Visit Portal");
			Btn_VisitPortal.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout1Copy.Children.Add(Btn_VisitPortal);
			stackLayout2Copy.SetValue(Xamarin.Forms.StackLayout.OrientationProperty, Xamarin.Forms.StackOrientation.Horizontal);
			stackLayout2Copy.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			Btn_UnauthorizedExit.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, Xamarin.Forms.Color.Silver);
			Btn_UnauthorizedExit.SetValue(Xamarin.Forms.Button.TextColorProperty, Xamarin.Forms.Color.Black);
			Btn_UnauthorizedExit.SetValue(Xamarin.Forms.Button.FontAttributesProperty, new
								global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			((global::Xamarin.Forms.Button)Btn_UnauthorizedExit).Clicked += this.ExitBtn;
			Btn_UnauthorizedExit.SetValue(Xamarin.Forms.Button.TextProperty, "Exit");
			Btn_UnauthorizedExit.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout2Copy.Children.Add(Btn_UnauthorizedExit);
			Btn_TryAgain1.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty,
				new global::Xamarin.Forms.Color(0, 0.5215686559677124, 0.6980392336845398, 1));
			Btn_TryAgain1.SetValue(Xamarin.Forms.Button.TextColorProperty, Xamarin.Forms.Color.White);
			Btn_TryAgain1.SetValue(Xamarin.Forms.Button.FontAttributesProperty, new
								global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			((global::Xamarin.Forms.Button)Btn_TryAgain1).Clicked += this.TryAgainBtn1_Clicked;
			Btn_TryAgain1.SetValue(Xamarin.Forms.Button.TextProperty, "Try Again");
			Btn_TryAgain1.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout2Copy.Children.Add(Btn_TryAgain1);
			stackLayout1Copy.Children.Add(stackLayout2Copy);
			ScrollView_NoImport.Content = stackLayout1Copy;
			Stack_Message2.SetValue(Xamarin.Forms.ContentView.ContentProperty, ScrollView_NoImport);
			stackLayout14.Children.Add(Stack_Message2);
			popupUnauthorized.SetValue(Xamarin.Forms.ContentView.ContentProperty, stackLayout14);
			grid.Children.Add(popupUnauthorized);
			popupIncompleteForms.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, new global::Xamarin.Forms.Color(0.501960813999176, 0.501960813999176, 0.501960813999176, 0.7529411911964417));
			popupIncompleteForms.SetValue(Xamarin.Forms.Layout.PaddingProperty, new
								global::Xamarin.Forms.Thickness(40, 40));
			popupIncompleteForms.SetValue(Xamarin.Forms.VisualElement.IsVisibleProperty, false);
			popupIncompleteForms.SetValue(Xamarin.Forms.AbsoluteLayout.LayoutBoundsProperty, new
								global::Xamarin.Forms.Rectangle(0.0, 0.0, 1.0, 1.0));
			popupIncompleteForms.SetValue(Xamarin.Forms.AbsoluteLayout.LayoutFlagsProperty, Xamarin.Forms.AbsoluteLayoutFlags.All);
			stackLayout17.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
			stackLayout17.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
			frame1.SetValue(Xamarin.Forms.Frame.BorderColorProperty,
				new global::Xamarin.Forms.Color(0, 0.5215686559677124, 0.6980392336845398, 1));
			frame1.SetValue(Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(2));
			frame1.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout16.SetValue(Xamarin.Forms.StackLayout.OrientationProperty, Xamarin.Forms.StackOrientation.Vertical);
			stackLayout16.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout16.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, Xamarin.Forms.Color.White);
			stackLayout16.SetValue(Xamarin.Forms.StackLayout.SpacingProperty, 8.0);
			stackLayout16.SetValue(Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(6));
			Lbl_IncompleteHeader.SetValue(Xamarin.Forms.Label.TextProperty, "RT-PCR");
			Lbl_IncompleteHeader.SetValue(Xamarin.Forms.Label.TextColorProperty,
				new global::Xamarin.Forms.Color(0, 0.5215686559677124, 0.6980392336845398, 1));
			Lbl_IncompleteHeader.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.CenterAndExpand);
			Lbl_IncompleteHeader.SetValue(Xamarin.Forms.Label.FontAttributesProperty, new
								global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			Lbl_IncompleteHeader.SetValue(Xamarin.Forms.Label.FontSizeProperty, new
								global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("Default"));
			stackLayout16.Children.Add(Lbl_IncompleteHeader);
			boxView7.SetValue(Xamarin.Forms.VisualElement.HeightRequestProperty, 2.0);
			boxView7.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty,
				new global::Xamarin.Forms.Color(0, 0.5215686559677124, 0.6980392336845398, 1));
			boxView7.SetValue(Xamarin.Forms.VisualElement.WidthRequestProperty, 1000.0);
			boxView7.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout16.Children.Add(boxView7);
			incompleteImage.SetValue(Xamarin.Forms.Image.SourceProperty,
				new Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("Verify_ico.png"));
			incompleteImage.SetValue(Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(10));
			stackLayout16.Children.Add(incompleteImage);
			Lbl_IncompleteCountstring.SetValue(Xamarin.Forms.Label.HorizontalTextAlignmentProperty, new
								global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
			Lbl_IncompleteCountstring.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.CenterAndExpand);
			Lbl_IncompleteCountstring.SetValue(Xamarin.Forms.Label.FontAttributesProperty, new
								global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			Lbl_IncompleteCountstring.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.Black);
			Lbl_IncompleteCountstring.SetValue(Xamarin.Forms.Label.FontSizeProperty, new
								global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("Default"));
			stackLayout16.Children.Add(Lbl_IncompleteCountstring);
			stackLayout15.SetValue(Xamarin.Forms.StackLayout.OrientationProperty, Xamarin.Forms.StackOrientation.Horizontal);
			stackLayout15.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			Btn_ImportNo.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, Xamarin.Forms.Color.Silver);
			Btn_ImportNo.SetValue(Xamarin.Forms.Button.TextColorProperty, Xamarin.Forms.Color.Black);
			((global::Xamarin.Forms.Button)Btn_ImportNo).Clicked += this.Import_No_Clicked;
			Btn_ImportNo.SetValue(Xamarin.Forms.Button.TextProperty, "No");
			Btn_ImportNo.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout15.Children.Add(Btn_ImportNo);
			Btn_ImportYes.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty,
				new global::Xamarin.Forms.Color(0, 0.5215686559677124, 0.6980392336845398, 1));
			Btn_ImportYes.SetValue(Xamarin.Forms.Button.TextColorProperty, Xamarin.Forms.Color.White);
			Btn_ImportYes.SetValue(Xamarin.Forms.Button.FontAttributesProperty, new
								global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			((global::Xamarin.Forms.Button)Btn_ImportYes).Clicked += this.Import_Yes_Clicked;
			Btn_ImportYes.SetValue(Xamarin.Forms.Button.TextProperty, "Yes");
			Btn_ImportYes.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout15.Children.Add(Btn_ImportYes);
			stackLayout16.Children.Add(stackLayout15);
			Lbl_Or.SetValue(Xamarin.Forms.Label.TextProperty, "or");
			Lbl_Or.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.Black);
			Lbl_Or.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.CenterAndExpand);
			Lbl_Or.SetValue(Xamarin.Forms.Label.FontSizeProperty, new
								global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("Default"));
			stackLayout16.Children.Add(Lbl_Or);
			Btn_ImportDelete.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, Xamarin.Forms.Color.OrangeRed);
			Btn_ImportDelete.SetValue(Xamarin.Forms.Button.TextColorProperty, Xamarin.Forms.Color.White);
			Btn_ImportDelete.SetValue(Xamarin.Forms.Button.FontAttributesProperty, new
								global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			((global::Xamarin.Forms.Button)Btn_ImportDelete).Clicked += this.Import_Delete_Clicked;
			Btn_ImportDelete.SetValue(Xamarin.Forms.Button.TextProperty, "Delete All");
			Btn_ImportDelete.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout16.Children.Add(Btn_ImportDelete);
			ScrollView_Incomplete.Content = stackLayout16;
			frame1.SetValue(Xamarin.Forms.ContentView.ContentProperty, ScrollView_Incomplete);
			stackLayout17.Children.Add(frame1);
			popupIncompleteForms.SetValue(Xamarin.Forms.ContentView.ContentProperty, stackLayout17);
			grid.Children.Add(popupIncompleteForms);
			Loading_activity.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, new global::Xamarin.Forms.Color(0.501960813999176, 0.501960813999176, 0.501960813999176, 0.7529411911964417));
			Loading_activity.SetValue(Xamarin.Forms.Layout.PaddingProperty, new
								global::Xamarin.Forms.Thickness(20, 20));
			Loading_activity.SetValue(Xamarin.Forms.VisualElement.IsVisibleProperty, false);
			Loading_activity.SetValue(Xamarin.Forms.AbsoluteLayout.LayoutBoundsProperty, new
								global::Xamarin.Forms.Rectangle(0.0, 0.0, 1.0, 1.0));
			Loading_activity.SetValue(Xamarin.Forms.AbsoluteLayout.LayoutFlagsProperty, Xamarin.Forms.AbsoluteLayoutFlags.All);
			stackLayout19.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
			stackLayout19.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
			frame2.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, Xamarin.Forms.Color.White);
			frame2.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			stackLayout18.SetValue(Xamarin.Forms.StackLayout.OrientationProperty, Xamarin.Forms.StackOrientation.Horizontal);
			stackLayout18.SetValue(Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(6));
			stackLayout18.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			spinnerActivityIndicator.SetValue(Xamarin.Forms.VisualElement.IsVisibleProperty, true);
			spinnerActivityIndicator.SetValue(Xamarin.Forms.ActivityIndicator.IsRunningProperty, true);
			spinnerActivityIndicator.SetValue(Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(5));
			stackLayout18.Children.Add(spinnerActivityIndicator);
			Lbl_PleaseWait.SetValue(Xamarin.Forms.Label.TextProperty,
				"Please Wait ...");
			Lbl_PleaseWait.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.Black);
			Lbl_PleaseWait.SetValue(Xamarin.Forms.Label.FontAttributesProperty, new
			                    global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
			Lbl_PleaseWait.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			Lbl_PleaseWait.SetValue(Xamarin.Forms.VisualElement.WidthRequestProperty, 600.0);
			Lbl_PleaseWait.SetValue(Xamarin.Forms.Label.VerticalTextAlignmentProperty, new
			                    global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
			stackLayout18.Children.Add(Lbl_PleaseWait);
			frame2.SetValue(Xamarin.Forms.ContentView.ContentProperty, stackLayout18);
			stackLayout19.Children.Add(frame2);
			Loading_activity.SetValue(Xamarin.Forms.ContentView.ContentProperty, stackLayout19);
			grid.Children.Add(Loading_activity);
			loginPage.SetValue(Xamarin.Forms.ContentPage.ContentProperty, grid);
		}
	}
}
