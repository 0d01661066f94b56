/*
 * Declares a name filter that loads rules from a file and checks strings.
 */
namespace common.module
{
	public interface iname_filter
	{
		bool is_valid(string val);
		bool load_from_file(string file_path);
		bool is_allowd_sm_char(string val);
	}
}
