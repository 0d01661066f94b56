/// <summary>
/// StreamingAssets 폴더에 저장된 파일들의 목록
/// 플랫폼 마다 파일명이 다르면, 초기화시 조회할 때 각기 다른 이름의 파일이 조회된다.
/// </summary>
public class StreamingAssetFiles
{
	/// <summary>
	/// These names must match files in the StreamingAssets folder.
	/// </summary>
	public const string GOOGLE_SPLASH_MOVIE = "Google_Splash.mp4";
	public const string PROLOGUE_MOVIE = "Opening.mp4";
}
