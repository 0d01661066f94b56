/*
 * Declares a text filter that loads its rules from a file, then checks or rewrites strings.
 */
namespace common.module
{
	public interface icurse_filter
	{
		bool is_valid(string val);
		bool load_from_file(string file_path);
		string filtering(string val);
	}
}
