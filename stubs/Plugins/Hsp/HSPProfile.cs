// Stands in for the HSP SDK's profiles: members are known by number only, with no nickname or picture.
using System.Collections.Generic;
using NE.Hsp;

public class HSPProfile
{
	public interface HSPLoadProfilesCB
	{
		void OnProfilesLoad( List<HSPProfile> profiles, HSPResult result );
	}

	private readonly long m_memberNo;

	internal HSPProfile( long memberNo )
	{
		m_memberNo = memberNo;
	}

	public long GetMemberNo() { return m_memberNo; }
	public string GetNickname() { return string.Empty; }
	public string GetProfileImageURL( bool thumbnail ) { return string.Empty; }
	public void Dispose() { }

	public static void LoadProfiles( List<long> memberNoList, HSPLoadProfilesCB callback )
	{
		var profiles = new List<HSPProfile>();
		foreach( long memberNo in memberNoList )
			profiles.Add( new HSPProfile( memberNo ) );
		HSPUnityPluginController.Post( () => callback.OnProfilesLoad( profiles, HSPResult.Success() ) );
	}
}

public class HSPMyProfile : HSPProfile
{
	public interface HSPLoadMyProfileCB
	{
		void OnMyProfileLoad( HSPMyProfile myProfile, HSPResult result );
	}

	private HSPMyProfile( long memberNo ) : base( memberNo )
	{
	}

	public static void LoadMyProfile( HSPLoadMyProfileCB callback )
	{
		HSPUnityPluginController.Post( () =>
		{
			if( HSPCore.IsLoggedIn )
				callback.OnMyProfileLoad( new HSPMyProfile( HSPCore.GetInstance().GetMemberNo() ), HSPResult.Success() );
			else
				callback.OnMyProfileLoad( null, HSPResult.Failure( HSP_RESULT_CODE.CANCEL, "not signed in" ) );
		} );
	}
}
