namespace common.module
{
	/// <summary>
	/// Shop module; its members live on the server side, the client only builds the class.
	/// </summary>
	public interface ishop
	{
	}
}
