/// <summary>
/// Handles the server's version reply by reading version fields, the coupon flag and the notice
/// from the packet in order. On a real device it sets the patch version, URL and key on
/// ResourceManager. It then starts the application, so startup waits for this reply. Error codes
/// are only logged.
/// </summary>
public class VersionInfoCommand : Command
{
    public VersionInfoCommand()
    {
    }

	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(true);

		int errorCode = _data.popInt();
		switch(errorCode)
		{
		case (int)ErrCode.NONE_ERROR:
			{
				VersionInfo info = new VersionInfo();
				info.osType = _data.popString();
				info.patchversion = _data.popString();
				info.appversion = _data.popString();
				info.url = _data.popString();
                info.notice = _data.popString();
				info.upsightAppID = _data.popString();

				info.couponActive = _data.popByte();
				// Only a byte value of 1 turns coupons on; any other value turns them off.
				MainManager.Instance.couponActive = (info.couponActive == 1 ? true : false);

				if(Definitions.IsRealDevice())
				{
					if(MainManager.Instance.platform.platform == GamePlatform.PlatformType.IOS)
						ResourceManager.Instance.patchVersion = int.Parse(info.patchversion);

                    else
						ResourceManager.Instance.patchVersion = 0;

					ResourceManager.Instance.patchURL = "https://patch.example/live_assets/";
					// The version is appended as a folder, so version 12 gives the base URL
					// followed by "12/".
					ResourceManager.Instance.patchURL = ResourceManager.Instance.patchURL + ResourceManager.Instance.patchVersion.ToString() + "/";

					ResourceManager.Instance.patchKey = Definitions.GetPatchKey("PATCH_KEY_PLACEHOLDER");
				}

				Logger.Instance.DE_LOG("획득한버전정보:" + info.patchversion);

				// Startup runs only on the success path, after the patch settings are in place.
				MainManager.Instance.StartApplication();
			}
			break;

		default:
			{
				Logger.Instance.LOG_ERROR("Login request error code : " + errorCode);
			}
			break;
		}
	}
}
