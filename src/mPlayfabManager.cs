/*
 * Wraps the PlayFab client session: email or Facebook login, with email falling back to
 * registration when the account is missing, after which onLogin fetches the display name and a
 * Photon token and starts cloud save recovery and upload. Most other features go through cloud
 * script functions or client API calls, and several coroutines turn a success/error callback pair
 * into a polling loop. While logged in, Update pings the setOnline script once per UPDATE_INTERVAL
 * seconds. Android push registration runs through the Google Cloud Messaging callbacks hooked in
 * initialise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using PlayFab.Json;

public class mPlayfabManager: Singleton<mPlayfabManager>{

	string playfabId;
	string nickname;
	string photonToken;

	/// <summary>
	/// Wrapper whose invites field matches the JSON object returned by getMultiplayerInvites.
	/// </summary>
	[System.Serializable]
	public class Invitations {
		public List<Invitation> invites;
	}

	const float UPDATE_INTERVAL = 60;

	/// <summary>
	/// Starts one interval in the past so the first Update after login sends the online ping at
	/// once.
	/// </summary>
	float lastOnlineUpdate = -UPDATE_INTERVAL;

	System.Action<bool, string> loginAction;
	string email, password;

	public void initialise() {
		
		// Chain: the ready callback requests a token, and the registration callback passes a
		// non-empty token to PlayFab for Android push.
		PlayFabGoogleCloudMessaging._RegistrationReadyCallback += OnGCMReady;
		PlayFabGoogleCloudMessaging._RegistrationCallback += OnGCMRegistration;
	}

	private void Update() {
		if (lastOnlineUpdate + UPDATE_INTERVAL < Time.realtimeSinceStartup && isLoggedIn()) {
			sendOnlineUpdate ();
		}
	}

	void sendOnlineUpdate() {
		lastOnlineUpdate = Time.realtimeSinceStartup;

		var request = new ExecuteCloudScriptRequest {
			FunctionName = "setOnline",
			FunctionParameter = new {}
		};

		PlayFabClientAPI.ExecuteCloudScript (request, res => {
			print("PLAYFAB ONLINE UPDATE SUCCESFUL");
		}, OnErrorShared, null);
	}

	public void getLastUserOnlineTime(string playerid, System.Action<ulong> resultCallback) {

		var request = new ExecuteCloudScriptRequest {
			FunctionName = "getOnlineTime",
			FunctionParameter = new {targetUser = playerid}
		};

		PlayFabClientAPI.ExecuteCloudScript (request, res => {
			// The script result is converted to ulong before the callback sees it.
			resultCallback.Invoke(System.Convert.ToUInt64(res.FunctionResult));
		}, OnErrorShared, null);
	}

	void OnGCMRegistration(string token, string error)
	{
		if (! string.IsNullOrEmpty(token)) {
			Debug.Log("GCM Init Success");

			var request = new AndroidDevicePushNotificationRegistrationRequest();
			request.DeviceToken = token;
			PlayFabClientAPI.AndroidDevicePushNotificationRegistration(request, (result) => { Debug.Log("Success!"); }, OnPlayFabError);
		} else {
			Debug.Log("Push Token was null or empty: ");
		}
	}

	void OnGCMReady(bool status)
	{
		PlayFab.PlayFabGoogleCloudMessaging.GetToken();
	}


	public bool isLoggedIn() {
		return PlayFabClientAPI.IsClientLoggedIn ();
	}

	public bool isLoggedInAndReady() {
		// Ready needs both a PlayFab session and the Photon token, which arrives asynchronously
		// after onLogin.
		if (!PlayFabClientAPI.IsClientLoggedIn ())
			return false;
		else if (photonToken == null)
			return false;
		return true;
	}

	public string getPlayfabId() {
		return playfabId;
	}

	public string getPhotonToken() {
		return photonToken;
	}

	public bool hasNickname() {
		// A name needs at least two characters to count.
		return nickname != null && nickname.Length > 1;
	}

	public string getNickname() {
		return nickname;
	}

	public void setNickame(string nickname, System.Action<mNicknamePanelController.NicknameSettingResult> callback) {

		StartCoroutine (setNicknameRoutine (nickname, callback));
	}

	IEnumerator setNicknameRoutine(string nickname, System.Action<mNicknamePanelController.NicknameSettingResult> callback) {
		
		UpdateUserTitleDisplayNameRequest request = new UpdateUserTitleDisplayNameRequest ();
		request.DisplayName = nickname;

		UpdateUserTitleDisplayNameResult result = null;
		PlayFabError error = null;

		PlayFabClientAPI.UpdateUserTitleDisplayName (request, res => {
			result = res;
		}, err => {
			error = err;
		});

		// Waits in half-second steps for the success or error callback.
		while (result == null && error == null) {
			yield return new WaitForSecondsRealtime(0.5f);
		}

		if (error != null) {
			// NameNotAvailable maps to TAKEN; every other error is reported as NO_CONNECTION, and
			// the cached nickname stays unchanged.
			switch (error.Error) {
			case PlayFabErrorCode.NameNotAvailable:
				callback.Invoke (mNicknamePanelController.NicknameSettingResult.TAKEN);
				break;
			default:
				callback.Invoke (mNicknamePanelController.NicknameSettingResult.NO_CONNECTION);
				break;
			}
		} else {
			this.nickname = nickname;
			callback.Invoke (mNicknamePanelController.NicknameSettingResult.SUCCESS);
		}
	}

	// Login subsection 

	public void loginWithEmail(string mail, string password, System.Action<bool, string> loginAction) {

		LoginWithEmailAddressRequest request = new LoginWithEmailAddressRequest ();
		request.Email = mail;
		request.Password = password;

		// Credentials are kept so loginError can register the same account when PlayFab reports
		// AccountNotFound.
		this.email = mail;
		this.password = password;
		this.loginAction = loginAction;

		PlayFabClientAPI.LoginWithEmailAddress (request, loginSuccess, loginError);
	}

	void registerWithEmail(string mail, string password) {

		RegisterPlayFabUserRequest request = new RegisterPlayFabUserRequest ();
		// Email and password suffice; no username is required.
		request.RequireBothUsernameAndEmail = false;
		request.Email = mail;
		request.Password = password;

		PlayFabClientAPI.RegisterPlayFabUser (request, registerSuccess, loginError);
	}

	public void loginWithFacebook(string token, System.Action<bool, string> loginAction) {

		LoginWithFacebookRequest request = new LoginWithFacebookRequest ();
		request.AccessToken = token;
		// CreateAccount lets PlayFab create an account for a new Facebook user during login.
		request.CreateAccount = true;

		this.loginAction = loginAction;

		PlayFabClientAPI.LoginWithFacebook (request, loginSuccess, loginError); 
	}

	public void linkFacebookToAccount(string token, System.Action<AccountManager.FacebookLinkResult> callback) {

		// ForceLink moves the Facebook identity to this account even if it is linked elsewhere;
		// any failure is reported as NO_CONNECTION.
		PlayFabClientAPI.LinkFacebookAccount (new LinkFacebookAccountRequest (){
			AccessToken = token,
			ForceLink = true
		}, result => {
			callback.Invoke(AccountManager.FacebookLinkResult.SUCCES);
		}, err => {
			callback.Invoke(AccountManager.FacebookLinkResult.NO_CONNECTION);
		});
	}

	void registerSuccess(RegisterPlayFabUserResult obj) {

		// The caller hears of success before playfabId is stored; onLogin then uses the id.
		loginAction.Invoke (true, null);
		playfabId = obj.PlayFabId;

		print ("PLAYFAB REGISTERED IN " + obj.PlayFabId);
		ToastMessageManager.showMessage ("Account created");

		onLogin ();
	}

	void loginSuccess(LoginResult obj) {

		loginAction.Invoke (true, null);
		print ("PLAYFAB LOGGED IN " + obj.PlayFabId);
		playfabId = obj.PlayFabId;

		onLogin ();
	}

	/// <summary>
	/// Fires the account info and Photon token requests without waiting for them, then starts
	/// recovery before saving, so doRecover checks "savnuto" before doSave may set it. Rewards are
	/// checked and the push plugin is initialised last.
	/// </summary>
	void onLogin() {

		GetAccountInfoRequest request = new GetAccountInfoRequest ();
		request.PlayFabId = playfabId;

		PlayFabClientAPI.GetAccountInfo (request, accountInfoResult, OnPlayFabError);

		GetPhotonAuthenticationTokenRequest tokenRequest = new GetPhotonAuthenticationTokenRequest();
		tokenRequest.PhotonApplicationId = "YOUR_PHOTON_APP_ID";

		PlayFabClientAPI.GetPhotonAuthenticationToken(tokenRequest, OnPhotonAuthenticationSuccess, OnPlayFabError);

		mGameSavingManager.Instance.doRecover ();
		mGameSavingManager.Instance.doSave ();

		PlayerRewardingManager.Instance.checkForRewards ();

		PlayFabAndroidPlugin.Init ("YOUR_GCM_SENDER_ID");
	}

	void accountInfoResult(GetAccountInfoResult obj) {

		print ("logged username - " + obj.AccountInfo.TitleInfo.DisplayName);
		// Fills the nickname read by hasNickname and getNickname.
		nickname = obj.AccountInfo.TitleInfo.DisplayName;
	}

	void OnPlayFabError(PlayFabError obj) {

		// Unlike OnErrorShared, this raises the error message as an exception inside the callback.
		throw new System.Exception (obj.ErrorMessage);
	}

	void OnPhotonAuthenticationSuccess(GetPhotonAuthenticationTokenResult obj) {
		print ("PHOTON TOKEN RECEIVED");
		photonToken = obj.PhotonCustomAuthenticationToken;
	}

	void loginError(PlayFabError obj) {
		
		// A missing account triggers registration with the stored email and password; loginAction
		// is then answered by registerSuccess or by a later call here.
		if (obj.Error == PlayFabErrorCode.AccountNotFound) {
			registerWithEmail (email, password);
			return;
		}
		loginAction.Invoke (false, obj.ErrorMessage);
		print ("PLAYFAB LOGIN FAILED " + obj.ErrorMessage);
	}

	// FRIENDS 

	public void getFriendList(System.Action<List<FriendInfo>> callback) {
		StartCoroutine (getFriendsRoutine (callback));
	}

	IEnumerator getFriendsRoutine(System.Action<List<FriendInfo>> callback) {

		GetFriendsListRequest request = new GetFriendsListRequest();
		request.IncludeFacebookFriends = true;
		request.IncludeSteamFriends = false;

		GetFriendsListResult result = null;
		PlayFabError error = null;

		PlayFabClientAPI.GetFriendsList(request,
			res => {
				result = res;
			},
			err => {
				error = err;
			}
		); 

		while (result == null && error == null) {
			// Polls in 0.2 second steps; on error the callback receives null instead of a list.
			yield return new WaitForSecondsRealtime(0.2f);
		}

		if (error != null) {
			callback.Invoke(null);
		} else {
			callback.Invoke(result.Friends);
		}
	}

	public void getMultiplayerInvites(System.Action<List<Invitation>> resultCallback) {
		var request = new ExecuteCloudScriptRequest {
			FunctionName = "getMultiplayerInvites",
			FunctionParameter = new {}
		};

		PlayFabClientAPI.ExecuteCloudScript (request, response => {
			// The script result must be a JSON string of an object with an invites array, read
			// through the Invitations wrapper.
			resultCallback.Invoke(JsonUtility.FromJson<Invitations>((string)response.FunctionResult).invites);
		}, OnErrorShared, null);
	}

	public void invitePlayerToMultiMatch(string invitedId, int levelid, string roomName) {

		var request = new ExecuteCloudScriptRequest {
			FunctionName = "inviteToMultiplayerMatch",
			FunctionParameter = new { targetPlayer = invitedId, targetLevel = levelid, targetRoom = roomName }
		};

		PlayFabClientAPI.ExecuteCloudScript (request, inviteResponse, OnErrorShared);
	}

	void inviteResponse (ExecuteCloudScriptResult obj) {

		// Each print sits in its own empty catch so a missing log entry or a null Error does not
		// stop the other.
		try {
			print (obj.Logs [0].Message);
		} catch {
		}

		try {
			print (obj.Error.StackTrace);
		} catch {
		}
	}

	// Matchmaking 

	public void startQuestWaiting(int seconds) {

		// Quest wait calls are skipped when logged out, and their success results are ignored.
		if (!isLoggedIn ())
			return;

		var request = new ExecuteCloudScriptRequest {
			FunctionName = "startNewQuestWait",
			FunctionParameter = new {questLength = seconds}
		};

		PlayFabClientAPI.ExecuteCloudScript (request, res => {
			
		}, OnErrorShared);
	}

	public void stopQuestWaiting() {

		if (!isLoggedIn ())
			return;

		var request = new ExecuteCloudScriptRequest {
			FunctionName = "stopNewQuestWait",
			FunctionParameter = new {}
		};

		PlayFabClientAPI.ExecuteCloudScript (request, res => {
		}, OnErrorShared);
	}


	// Shared 

	void OnErrorShared (PlayFabError obj) {
		print ("Tak se to dojebalo - " + obj.ErrorMessage);
	}

	public void setStatistic(string name, int value) {
		if (isLoggedIn ()) {
			var request = new UpdatePlayerStatisticsRequest ();
			request.Statistics = new List<StatisticUpdate> {
				new StatisticUpdate{ StatisticName = name, Value = value}
			};

			// Fire and forget: no callbacks are given, and nothing is sent when logged out.
			PlayFabClientAPI.UpdatePlayerStatistics (request, null, null);
		}
	}

	// User data 

	public void findPlayers(string query, System.Action<List<UserAccountInfo>, string> callback) {
		StartCoroutine (findPlayersRoutine (query, callback));
	}

	IEnumerator findPlayersRoutine(string query, System.Action<List<UserAccountInfo>, string> callback) {

		// Searches by display name and by email at once; each request adds exactly one entry, the
		// account info or null, so the loop waits for two entries. Entries appear in reply order,
		// not request order.
		List<UserAccountInfo> foundPlayers = new List<UserAccountInfo> ();

		PlayFabClientAPI.GetAccountInfo (new GetAccountInfoRequest(){
			TitleDisplayName = query
		}, res => {
			foundPlayers.Add(res.AccountInfo);
		}, err => {
			foundPlayers.Add(null);
		});

		PlayFabClientAPI.GetAccountInfo (new GetAccountInfoRequest(){
			Email = query
		}, res => {
			foundPlayers.Add(res.AccountInfo);
		}, err => {
			foundPlayers.Add(null);
		});

		while (foundPlayers.Count<2) {
			yield return new WaitForSecondsRealtime(0.1f);
		}

		callback.Invoke (foundPlayers, query);
	}

	public void addFriend(string id, System.Action<bool> callback) {

		PlayFabClientAPI.AddFriend (new AddFriendRequest () {
			FriendPlayFabId = id
		}, result => {
			callback.Invoke(true);
		}, error => {
			callback.Invoke(false);
		});
	}
}
