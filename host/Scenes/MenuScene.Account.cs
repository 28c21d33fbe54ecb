// The menu scene's account screens: Manage Account (from the top bar's user name button), and the
// screens on NetworkMain that sit where UIManager routes them but that no GoTo of the menu reaches.
using UnityEngine;

namespace Host
{
	public static partial class MenuScene
	{
		static partial void BuildAccount(MainMenuScreenSwitcher switcher)
		{
			ManageAccount account = Screen<ManageAccount>("ManageAccountScreen", UIHelper.ScreenList.ManageAccount);
			Kit.Text(account.transform, "ManageAcount_InfoText");
			account.m_FeedbackText = Kit.Text(account.transform, "FeedbackText");
			Button(account, "SUBMIT");
			account.m_ChangeUserNameButton = Button(account, "CHANGE_USERNAME", "CHANGE USERNAME").gameObject;
			Button(account, "BACK");

			// Not reached from the start: they sit in the scene as UIManager routes them.
			Screen<LogInScreen>("LoginScreen", UIHelper.ScreenList.LogIn);
			Screen<SignInScreen>("SignInScreen", UIHelper.ScreenList.SignInScreen);
			Screen<ForgotPassword>("ForgotPassword", UIHelper.ScreenList.ForgotPassword);
			Screen<LeaderboardsScreen>("LeaderboardsScreen", UIHelper.ScreenList.LeaderBoard);
			Screen<TalviLiaRegister>("TalviLiaRegisterScreen", UIHelper.ScreenList.TalviLiaRegister);
			Screen<InviteFriend>("InviteScreen", UIHelper.ScreenList.InviteFriend);
			Screen<SendingInvitation>("SendingInvitationScreen", UIHelper.ScreenList.SendingInvitation);
			Screen<Achievements>("AchievementsScreen", UIHelper.ScreenList.Achievements);
			Screen<OfflineMsgScreen>("OfflineMsgScreen", UIHelper.ScreenList.OfflineMsg);
			Screen<ReceivedInvitationPopUp>("RecievedInvitationScreenPopUp", UIHelper.ScreenList.ReceivingInvitationPopUp, UIHelper.ScreenType.PopUp);
		}
	}
}
