/*
 * Handles push notifications: Init asks the platform for permission, registers for a device token
 * and routes incoming notifications to an on-screen viewer. Storing a token through RegistrationId
 * triggers UpdateState, which sends the device's licensed accounts and the token to a web service
 * and registers the token with a push endpoint service for the current skin and platform.
 * SendInfoToJalrovex stores the client connection and reports project and user details. That
 * connection, together with the model passed to Init, is later used to check that a received
 * notification is meant for the connected user and to pick its icon.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using syvelin.Unity.Gui.Pro;
using syvelin.Unity.Gui.Skin.Pro;
using syvelin;
using syvelin.Eden.SceneGraph;
using syvelin.Eden;

using VoxelBusters.EssentialKit;
using VoxelBusters.CoreLibrary;
using System;
using System.Net;
using CI.HttpClient;
using System.Text;
public class msNotificationManager
{
    /// <summary>
    /// The setter is private and runs UpdateState on every assignment, so each new device token is
    /// reported immediately.
    /// </summary>
    public string RegistrationId
    {
        get { return _registrationId; }
        private set
        {
            _registrationId = value;
            UpdateState();
        }
    }

    /// <summary>
    /// Created on the first displayable notification and reused for all later ones.
    /// </summary>
    private syvelinIGui3dNotificationViewerProController _notificationViewer;
    /// <summary>
    /// Source of component textures; when it is null, every notification uses the default icon.
    /// </summary>
    private	eve_model _model = null;
    /// <summary>
    /// Set only by SendInfoToJalrovex; it supplies the user name that notifications are matched
    /// against and the scene where referenced components are looked up.
    /// </summary>
    private syvelin.Eden.IEveClientController _eveConnection = null;

  /// <summary>
  /// True only when the notification services have cached settings and push notifications are
  /// enabled in them; every sending and displaying path checks it first.
  /// </summary>
  public bool enableNotification
{
            get
            {
                return NotificationServices.CachedSettings != null && NotificationServices.CachedSettings.PushNotificationEnabled;
            }
            set
            {

            }
}
    /// <summary>
    /// Call once per manager: each call requests permission again and adds another
    /// OnNotificationReceived handler. Token registration happens inside the permission callback,
    /// so RegistrationId stays empty until both asynchronous steps complete.
    /// </summary>
    public void Init (eve_model model = null)
    {

		syvelin.Console.WriteLine ("try to init notification");

        _model = model;


		try
		{
            syvelin.Console.WriteLine("try to request notification permission");

            NotificationServices.RequestPermission(
                       options: ((NotificationPermissionOptions)255),
                       registerForPushNotifications:  true,
                       completion: (NotificationServicesRequestPermissionResult result, Error error) =>
                       {
						   
                           // Registration below runs whatever permission status was returned; the
                           // status is only logged.
                           syvelin.Console.WriteLine("Request for access finished.");
                           syvelin.Console.WriteLine("Notification access status: " + result.PermissionStatus);

                           syvelin.Console.WriteLine("try to register for push notifications");

                           NotificationServices.RegisterForPushNotifications( (NotificationServicesRegisterForPushNotificationsResult registerResult, Error registerError) =>
                           {
                               if (registerError == null)
                               {
                                   syvelin.Console.WriteLine("Remote notification registration finished successfully. Device token: " + registerResult.DeviceToken);

                                   // Assigning through the property runs UpdateState with the new
                                   // token.
                                   RegistrationId = registerResult.DeviceToken;

                                   UpdateState();
                               }
                               else
                               {
                                   // On failure RegistrationId keeps its previous value and no
                                   // state is sent.
                                   syvelin.Console.WriteLine("Remote notification registration failed with error. Error: " + registerError.Description);
                               }
                           });
                       }
                   );

            // Each platform notification is forwarded to OnNotificationsReceived, which applies
            // its own filters.
            NotificationServices.OnNotificationReceived += (res) =>
                   {
                       syvelin.Console.WriteLine("OnNotificationReceived --> " + res.Notification.Id + " " + res.Notification.Body + " " + res.Notification.Title + " " + res.Notification.Badge);
                       OnNotificationsReceived(res.Notification);
                   };

		}
		catch(Exception e)
		{
            syvelin.Console.WriteLine("ERROR ON INIT NOTIFICATIONS --> "+ e.Message + " " + e.StackTrace);
		}
	
      

    }

	/// <summary>
	/// Connection details copied from the client in SendInfoToJalrovex; the project md5, user name
	/// and server serial go into its request.
	/// </summary>
	private string _serverIP = "";
	private int _serverPort = -1;
    private string _md5Project = "";
    private string _username = "";
    private string _serverSeriesID = "";
    /// <summary>
    /// Push device token. It is empty until registration succeeds, so requests built earlier carry
    /// an empty token and UpdateEndpoint skips registration.
    /// </summary>
    private string _registrationId = "";

    /// <summary>
    /// Does nothing while notifications are disabled, and in that case does not store the
    /// connection either. Otherwise it keeps the connection for later notification handling and
    /// fires one GET request carrying the project md5, the escaped user name, the device token and
    /// the server serial.
    /// </summary>
    public	void SendInfoToJalrovex(syvelin.Eden.IEveClientController eveConnection)
    {
        syvelin.Console.WriteLine("SendInfo");
        
        if (enableNotification)
        {
            syvelin.Console.WriteLine("SendInfo enabled");
            _eveConnection = eveConnection;

            _serverIP = eveConnection.currentAddress;
            _serverPort = 18000;
			_md5Project = eveConnection.serverDbMd5;
			_username = eveConnection.userName;
			_serverSeriesID = eveConnection.serverSerial;

			string url = string.Format("https://www.vendor.example/services/updaterequest.php?par1={0}&par2={1}&par3={2}&par4={3}", _md5Project, Uri.EscapeDataString(_username), _registrationId, _serverSeriesID);

            syvelin.Console.WriteLine("REQUEST --> " + url);

            try
            {

                WebClient client = new WebClient();

                // Started asynchronously with no completion handler, so the response is not read;
                // only exceptions thrown while starting the request reach the catch.
                client.DownloadStringAsync(new Uri(url));
            }
            catch (Exception e)
            {
                syvelin.Console.WriteLine(e.Message);
            }

            
            syvelin.Console.WriteLine("SendInfo Done !!!");
        }


    }

    /// <summary>
    /// Runs only when notifications are enabled on a mobile or Windows Store player. It builds a
    /// JSON list of stored accounts that have a license and have not opted out, then sends it with
    /// the device identifier, platform type and app suffix. Finally it registers the token with the
    /// push endpoint service for the active skin. Exceptions are logged and stop the remaining
    /// steps.
    /// </summary>
    public void UpdateState()
	{
        try
        {
            if (enableNotification)
            {
                if (UnityEngine.Application.isMobilePlatform || Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86 || Application.platform == RuntimePlatform.WSAPlayerARM)
                {
                    syvelin.Console.WriteLine("UpdateState");

                    var json = "{\"data\":{\"user\":[";

                    // Accounts are read from local storage on every call, so the list reflects the
                    // latest saved accounts.
                    syvelin.syvelinAccounts accounts = new syvelin.syvelinAccounts();

                    accounts.LoadStorage();
                    syvelin.Console.WriteLine("UpdateState 1");

                    syvelin.Console.WriteLine("UpdateState accounts: " + accounts.allAccounts.Count);


                    bool noUsers = true;
                    
                    foreach (syvelin.syvelinIAccount acc in accounts.allAccounts)
                    {
                        syvelin.Console.WriteLine("UpdateState account: " + acc.name + " " + acc.license);

                        if (!string.IsNullOrEmpty(acc.license))
                        {
                            // An account is included when its notification setting is empty or is
                            // anything other than false, compared case-insensitively: an unset
                            // value or True includes it, and FALSE excludes it.
                            if (string.IsNullOrEmpty(acc.notification) || (!string.IsNullOrEmpty(acc.notification) && acc.notification.ToLower() != "false"))
                            {
                                noUsers = false;
                                // The user name is escaped for JSON; the license and device token
                                // are inserted as they are. Every entry ends with a comma.
                                json = json + "{\"username\":\"" + msUtility.EscapeJSON(acc.user) + "\",\"uid\":\"" + acc.license + "\",\"device_id\":\"" + _registrationId + "\"},";
                            }
                            else
                            {
                                System.Console.WriteLine("UpdateState: acc.notification is: [" + acc.notification + "] ");
                            }
                        }
                        else
                        {
                            System.Console.WriteLine("UpdateState: LICENSE ID IS EMPTY !!");
                        }

                    }


                    syvelin.Console.WriteLine("UpdateState JSON --> " + json);

                    // Drops the last character. With one account, {"data":{"user":[{...}, becomes
                    // {"data":{"user":[{...} and then gets ]}} appended. With no accounts it only
                    // removes the opening bracket, and the whole string is then replaced by {}.
                    json = json.Substring(0, json.Length - 1);

                    if (!noUsers)
                    {
                        json = json + "]}}";
                    }
                    else
                    {
                        json = "{}";
                    }

                    syvelin.Console.WriteLine("UpdateState JSON --> " + json);

                    var type = "";

                    // Platform label sent to the service: android, ios, wns for the three Windows
                    // Store players, or unknown.
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        type = "android";
                    }
                    else if (Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        type = "ios";
                    }
                    else if (Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86 || Application.platform == RuntimePlatform.WSAPlayerARM)
                    {
                        type = "wns";
                    }
                    else
                    {
                        type = "unknown";
                    }

                    // App suffix chosen from the active skin; a skin not listed keeps the default,
                    // which equals the first branch's value.
                    var appname = "_EVE";

                    if (syvelin.Unity.Gui.System.skin.eSkin == syvelinEGui3dSkinPro.Eve)
                    {
                        appname = "_EVE";

                    }
                    else if (syvelin.Unity.Gui.System.skin.eSkin == syvelinEGui3dSkinPro.Daltenia)
                    {
                        appname = "_Giove";
                    }
                    else if (syvelin.Unity.Gui.System.skin.eSkin == syvelinEGui3dSkinPro.GalteNex)
                    {
                        appname = "_iotGaltenex";
                    }
                    else if (syvelin.Unity.Gui.System.skin.eSkin == syvelinEGui3dSkinPro.Cysanex_i)
                    {
                        appname = "_Dorlevia_i";
                    }
                    else if (syvelin.Unity.Gui.System.skin.eSkin == syvelinEGui3dSkinPro.MIM1000)
                    {
                        appname = "_MIM1000";
                    }
                    else if (syvelin.Unity.Gui.System.skin.eSkin == syvelinEGui3dSkinPro.VelneNix)
                    {
                        appname = "_VELNENIX";
                    }

					else if (syvelin.Unity.Gui.System.skin.eSkin == syvelinEGui3dSkinPro.airHome)
					{
						appname = "_AIR_HOME";
					}
					   
                    else if (syvelin.Unity.Gui.System.skin.eSkin == syvelinEGui3dSkinPro.SmartFountain)
                    {
                        appname = "_MY_FOUNTAIN";
                    }


                    // SHA-1 of the device identifier joined with a fixed suffix; it is sent as
                    // par5 next to the raw identifier in par1.
                    var codedString = msUtility.SHA1HashStringForUTF8String(SystemInfo.deviceUniqueIdentifier + "vendor");

                    // Only the JSON is URL-escaped; the identifier, type, suffix and hash are
                    // inserted directly.
                    string url = string.Format("https://www.vendor.example/services/clientrequest.php?par1={0}&par2={1}&par3={2}&par4={3}&par5={4}", SystemInfo.deviceUniqueIdentifier, Uri.EscapeDataString(json), type, appname, codedString);

                    try
                    {

                        WebClient client = new WebClient();

                        // Fire-and-forget, like the request in SendInfoToJalrovex; the reply is
                        // not read.
                        client.DownloadStringAsync(new Uri(url));
                    }
                    catch (Exception e)
                    {
                        syvelin.Console.WriteLine(e.Message);
                    }

                    // On Android each listed skin registers one application type; on iPhone it
                    // registers two. Other platforms and unlisted skins register none, even though
                    // the state request above was already sent.
                    switch (syvelin.Unity.Gui.System.skin.eSkin)
                    {
                        case syvelinEGui3dSkinPro.Eve:
                            if (Application.platform == RuntimePlatform.Android)
                            {
                                UpdateEndpoint(RegistrationId, "everemoteplusandroid");
                            }
                            else if (Application.platform == RuntimePlatform.IPhonePlayer)
                            {
                                UpdateEndpoint(RegistrationId, "everemoteplusiosdev");
                                UpdateEndpoint(RegistrationId, "everemoteplusios");
                            }
                            break;
                        case syvelinEGui3dSkinPro.Daltenia:
                            if (Application.platform == RuntimePlatform.Android)
                            {
                                UpdateEndpoint(RegistrationId, "dalteniaandroid");
                            } 
                            else if (Application.platform == RuntimePlatform.IPhonePlayer)
                            {
                                UpdateEndpoint(RegistrationId, "dalteniaiosdev");
                                UpdateEndpoint(RegistrationId, "dalteniaios");
                            }
                            break;

                        case syvelinEGui3dSkinPro.GalteNex:
                            if (Application.platform == RuntimePlatform.Android)
                            {
                                UpdateEndpoint(RegistrationId, "galtenexandroid");
                            }
                            else if (Application.platform == RuntimePlatform.IPhonePlayer)
                            {
                                UpdateEndpoint(RegistrationId, "galtenexiosdev");
                                UpdateEndpoint(RegistrationId, "galtenexios");
                            }
                            break;

                        case syvelinEGui3dSkinPro.Cysanex_i:
                            if (Application.platform == RuntimePlatform.Android)
                            {
                                UpdateEndpoint(RegistrationId, "ecooliandroid");
                            }
                            else if (Application.platform == RuntimePlatform.IPhonePlayer)
                            {
                                UpdateEndpoint(RegistrationId, "ecooliiosdev");
                                UpdateEndpoint(RegistrationId, "ecooliios");
                            }
                            break;

                        case syvelinEGui3dSkinPro.MIM1000:
                            if (Application.platform == RuntimePlatform.Android)
                            {
                                UpdateEndpoint(RegistrationId, "mim1000android");
                            }
                            else if (Application.platform == RuntimePlatform.IPhonePlayer)
                            {
                                UpdateEndpoint(RegistrationId, "mim1000iosdev");
                                UpdateEndpoint(RegistrationId, "mim1000ios");
                            }
                            break;

                        case syvelinEGui3dSkinPro.VelneNix:
                            if (Application.platform == RuntimePlatform.Android)
                            {
                                UpdateEndpoint(RegistrationId, "beonlyandroid");
                            }
                            else if (Application.platform == RuntimePlatform.IPhonePlayer)
                            {
                                UpdateEndpoint(RegistrationId, "beonlyiosdev");
                                UpdateEndpoint(RegistrationId, "beonlyios");
                            }
                            break;

						case syvelinEGui3dSkinPro.airHome:
							if (Application.platform == RuntimePlatform.Android)
							{
								UpdateEndpoint(RegistrationId, "airhomeandroid");
							}
							else if (Application.platform == RuntimePlatform.IPhonePlayer)
							{
								UpdateEndpoint(RegistrationId, "airhomeiosdev");
								UpdateEndpoint(RegistrationId, "airhomeios");

							}
							break;

                        case syvelinEGui3dSkinPro.SmartFountain:
                            if (Application.platform == RuntimePlatform.Android)
                            {
                                UpdateEndpoint(RegistrationId, "myfountainandroid");
                            }
                            else if (Application.platform == RuntimePlatform.IPhonePlayer)
                            {
                                UpdateEndpoint(RegistrationId, "myfountainiosdev");
                                UpdateEndpoint(RegistrationId, "myfountainios");
                            }
                            break;

                    }
                    



                }
            }
        }
        catch(Exception e)
        {
            syvelin.Console.WriteLine(e.Message);
        }
	}

/// <summary>
/// Shows a notification only when notifications are enabled and it has a title or a body. Its
/// custom data may name a component and give a JSON array of users. The component's first icon is
/// used only when the connected user is in that array and the connection, scene and model resources
/// are all available; otherwise the default notification icon is shown.
/// </summary>
public void OnNotificationsReceived(INotification item)
{
	if (enableNotification)
	{
		if (!string.IsNullOrEmpty(item.Body) || !string.IsNullOrEmpty(item.Title))
		{
			try
			{
				// Lazy creation: size and alignment follow the app screen and z is pinned, and the
				// screen-change handler reapplies the same layout on every resize.
				if (_notificationViewer == null)
				{
					_notificationViewer = msFactory.CreateNotificationViewer("_notificationViewer");

					_notificationViewer.item.size = new Vector3 (msScreen.AppWidth, msScreen.AppHeight);
					_notificationViewer.item.AlignToScreen (msScreen.AlignmentMode);

					_notificationViewer.item.transform.localPosition = new Vector3(_notificationViewer.item.transform.localPosition.x, _notificationViewer.item.transform.localPosition.y, -99.0f);

					_notificationViewer.item.onScreenChangedCallback += (float seWidth, float seHeight) => {


						_notificationViewer.item.size = new Vector3 (msScreen.AppWidth, msScreen.AppHeight);
						_notificationViewer.item.AlignToScreen (msScreen.AlignmentMode);

						_notificationViewer.item.transform.localPosition = new Vector3(_notificationViewer.item.transform.localPosition.x, _notificationViewer.item.transform.localPosition.y, -99.0f);
						
					};
					_notificationViewer.onReadNotification = (syvelinIGui3dNotificationViewerProController sender, bool cancelAll) => {
						
					};

					_notificationViewer.Update();

				}

                syvelin.Console.WriteLine("Received --> " + item.Id + " " + item.Body + " " + item.Title + " " + item.Badge);

				IconModel itemModel = new IconModel();
				string reference_component = "";
				string users = "";
				bool isValid = false;

				if (item.UserInfo != null)
				{
					foreach (string key in item.UserInfo.Keys)
					{
						syvelin.Console.WriteLine("Key : " + key);
					}

					foreach (string values in item.UserInfo.Values)
					{
						syvelin.Console.WriteLine("Values : " + values);
					}

					// The cast throws when UserInfo is not a string dictionary, and the empty
					// catch then leaves both values empty. A missing key makes TryGetValue set its
					// value to null.
					try
					{
						((Dictionary<string, string>)item.UserInfo).TryGetValue("reference_component", out reference_component);
						((Dictionary<string, string>)item.UserInfo).TryGetValue("users", out users);
					}
					catch
					{
						
					}


					if (!string.IsNullOrEmpty (users)) {

						// users must parse to a JSON array; any other shape yields null, and the
						// notification keeps the default icon.
						List<object> userList = fastJSON.JSON.Parse (users) as List<object>;


						if (userList != null) {

							if (_eveConnection != null) {

								foreach (object obj in userList) {

									// Matches the connected user name exactly, including case. A
									// non-string element makes the cast throw; the outer catch
									// logs it, and the notification is not shown.
									if ((string)obj == _eveConnection.userName) {
										isValid = true;
										break;

									}

								}




							}

						}

					} 
					else 
					{
						// A missing users list means the notification is treated as not addressed
						// to this user.
						isValid = false;

					}

				}



				// Every condition must hold for a component icon to be used; a null UserInfo
				// leaves isValid false, so the default icon is used.
				if (_eveConnection != null && _eveConnection.scene != null && _model != null && _model.Resources != null && !string.IsNullOrEmpty(reference_component) && isValid)
				{
					Base baseComponent = _eveConnection.scene.GetComponentByReference (reference_component);

					if (baseComponent != null && baseComponent.icons.Count > 0) 
					{
						// Only the component's first icon is used: its texture comes from the
						// model resources, and its size and offset come from the first two entries
						// of its texture transform.
						itemModel.Icon = _model.Resources.GetTexture2D(baseComponent.icons[0].srcId);
						itemModel.IconTextureSize = new Vector3(baseComponent.icons[0].textureTransform.size[0], baseComponent.icons[0].textureTransform.size[1]);
						itemModel.IconTextureOffset = new Vector3(baseComponent.icons[0].textureTransform.offset[0], baseComponent.icons[0].textureTransform.offset[1]);

						if (baseComponent.icons[0].enableColors) 
						{
							// The tint's alpha is forced to 255; without colour tinting the icon
							// is drawn white.
							itemModel.IconTextureColor = new Color32 (baseComponent.icons [0].color.r, baseComponent.icons [0].color.g, baseComponent.icons [0].color.b, 255);
						} 
						else 
						{
							itemModel.IconTextureColor = Color.white;
						}
					} 
					else 
					{
						// A component that cannot be found, or that has no icons, falls back to
						// the default icon.
						itemModel = IconModel.NotificationDefaultIcon;
					}


				} 
				else 
				{
					itemModel  = IconModel.NotificationDefaultIcon;
				}


				try
				{
					// Errors while adding or refreshing are logged to the Unity console rather
					// than the app console.
					_notificationViewer.AddNotificationItem(item.Title, item.Body, itemModel);

                        _notificationViewer.Update();

                        // Invokes the resize handler directly to reapply size, alignment and z
                        // after the new item is added; the handler ignores its width and height
                        // arguments.
                        _notificationViewer.item.onScreenChangedCallback(Screen.width, Screen.height);
                }
                catch (Exception e)
				{
					Debug.Log(e.Message);
					Debug.Log(e.StackTrace);
				}
			}
			catch(Exception e)
			{
				syvelin.Console.WriteLine("[notificationManager][Error on notification received][" + e.Message + "]" + "[" + e.StackTrace + "]");
			}
		}
	}
}

    /// <summary>
    /// Registers a device token for one application type in two chained requests: a GET fetches a
    /// bearer token, and its callback POSTs a JSON body with the device token and application type
    /// using that token. An empty device token is only logged.
    /// </summary>
    public	void UpdateEndpoint(string deviceToken, string applicationType)
    {
        Debug.Log("UpdateEndpoint --> deviceToken :" + deviceToken + " || " + "applicationType --> " + applicationType);

        if (!string.IsNullOrEmpty(deviceToken)) {

            try {
                // Credential for the first request only; the callback overwrites it with the token
                // from the response.
                var token = "YOUR_API_TOKEN";

                HttpClient httpClient = new HttpClient();

                httpClient.Headers.Add("Authorization", "Bearer " + token);

                httpClient.Get(new Uri("https://api.vendor.example/api/token"), HttpCompletionOption.AllResponseContent, (result) =>
                {

                    var res = result.ReadAsString();
                    UnityEngine.Debug.Log("PUSH NOTIFICATION TOKEN RESPONSE RECEIVED");


                    if (!string.IsNullOrEmpty(res))
                    {
                        var tokenResult = syvelinJson.Parse(res);

                        // The POST is sent only when the response parses to an object with a
                        // non-empty token; otherwise the chain stops without logging.
                        if (tokenResult != null && tokenResult.ContainsKey("token"))
                        {
                            token = tokenResult["token"].ToString();

                            if (!string.IsNullOrEmpty(token))
                            {
                                HttpClient pushClient = new HttpClient();

                                pushClient.Headers.Add("Authorization", "Bearer " + token);



                                Debug.Log("{\"deviceToken\":\"" + deviceToken + "\",\"applicationType\":\"" + applicationType + "\"}");

                                // Both values are concatenated straight into the body: token abc
                                // and type xyzandroid give
                                // {"deviceToken":"abc","applicationType":"xyzandroid"}.
                                var content = new StringContent("{\"deviceToken\":\"" + deviceToken + "\",\"applicationType\":\"" + applicationType + "\"}", Encoding.UTF8, "application/json");

								Debug.Log("CONTENT OF NOTIFICATION IS  --> " + content.ToString());

                                // The response is only logged; failures while reading it are
                                // caught so the callback does not throw.
                                pushClient.Post(new Uri("https://api.vendor.example/api/PushNotification"), content, HttpCompletionOption.AllResponseContent, (pushResult) =>
                                {
                                    try
                                    {
                                        var resp = pushResult.ReadAsString();

                                        Debug.Log("PUSH NOTIFICATION UPDATE ENDPOINT RESPONSE --> " + resp);
                                    }
                                    catch(Exception e)
                                    {
                                        Debug.Log(e.Message);
                                    }


                                }, null);

                            }
                        }
                    }

                });


            }
			catch(Exception e)
			{
				Debug.Log(e.Message);
			}


        }
        else
        {
            Debug.Log("UpdateEndpoint --> DEVICE TOKEN IS NULL");
        }
    }

}
