/*
 * Text package holding a key, a body and a parameter array, filled either directly or by an
 * IStringParser that splits a source string through out arguments. Setters are protected, so only
 * this class and subclasses change the values; the protected constructor lets a subclass parse
 * later through InitializeData.
 */
namespace SuperSocket.ProtoBase
{
	public class StringPackageInfo : IPackageInfo<string>, IPackageInfo
	{
		protected StringPackageInfo()
		{
		}

		public StringPackageInfo( string key, string body, string[] parameters )
		{
			this.Key = key;
			this.Body = body;
			this.Parameters = parameters;
		}

		public StringPackageInfo( string source, IStringParser sourceParser )
		{
			this.InitializeData( source, sourceParser );
		}

		public string Key { get; protected set; }

		public string Body { get; protected set; }

		public string[] Parameters { get; protected set; }

		protected void InitializeData( string source, IStringParser sourceParser )
		{
			string key;
			string body;
			string[] parameters;

			sourceParser.Parse( source, out key, out body, out parameters );

			this.Key = key;
			this.Body = body;
			this.Parameters = parameters;
		}

		public string GetFirstParam()
		{
			// Returns an empty string rather than throwing when there are no parameters.
			if ( Parameters.Length > 0 ) { return Parameters[ 0 ]; }

			return string.Empty;
		}

		/// <summary>
		/// 受信したパラメータを取得します。
		/// </summary>
		public string this[ int index ]
		{
			get { return Parameters[ index ]; }
		}
	}
}
