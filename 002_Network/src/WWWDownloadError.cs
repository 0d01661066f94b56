/// <summary>
/// Download error codes; None is zero, AutoCRC_Retry one, CRC_Error two, CRC_Error_But_Write three.
/// </summary>
public enum WWWDownloadError
{
	None,
	AutoCRC_Retry = 1,
	CRC_Error,
	CRC_Error_But_Write
}
