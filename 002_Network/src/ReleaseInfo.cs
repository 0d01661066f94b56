/// <summary>
/// 패치버젼에 빌드시점에 생성되는 정보.
/// </summary>
public class ReleaseInfo
{
	/// <summary>
	/// ShipIt! 에서 생성된 빌드 리비젼.
	/// 의미가 없확실하니, 이 버젼으로 대체하지 못한다. 
	/// 혹시 모르니, 남겨둔다. 왠지 필요할 것 같기 때문에...
	/// </summary>
	public const string BuildRevision	= "0";
	/// <summary>
	/// ShipIt! 에서 생성된 빌드 생성 날짜-시간
	/// </summary>
	public const string BuildDate		= "2017-05-10 21:52:49";
	/// <summary>
	/// ShipIt! 에서 생성된 백업 폴더명으로 쓰기좋은 빌드 생성 날짜-시간
	/// </summary>
	public const string BuildDateForBackup = "2017-05-10_21-52-49";
	/// <summary>
	/// 이 버젼을 빌드할 때 유효했던 배포(패치 대상) 버젼
	/// </summary>
	public const string cdnBaseUrl = "http://patch-cdn.example/Bundle/Marble/";

	/// <summary>
	/// 호스팅 폴더명
	/// </summary>
	public const string releaseFolderName = "Real";

	/// <summary>
	/// 이 버젼을 빌드할 때 유효했던 배포(패치 대상) 호스팅 소스 URL
	/// 빌드할 때 동적으로 생성된다.
	/// </summary>
	public const string curVersionDownloadURL = "http://patch-cdn.example/Bundle/Marble/Real/Android/1_0_1/";

}
