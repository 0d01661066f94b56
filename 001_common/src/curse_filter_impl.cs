using System;
using System.Collections.Generic;
using System.Text;

using System.IO;

namespace common
{
namespace module
{
public class curse_filter_impl : icurse_filter
{
	//------------------------------------------
	// 문장에서 욕설 부분을 걸러낸다.
	// '*'로 대체됨
	//------------------------------------------
	private curse_char_node m_root_node = new curse_char_node();
	/// <summary>
	/// These characters may appear between the letters of a listed word and it still matches. The
	/// set includes space and the digit 1.
	/// </summary>
	private static readonly string m_cheating_char = " `~!@#$%^&*()-_=+\\|[{]};:'\",<.>/?1";
    private static readonly int max_curse_word_len = 256;
	/// <summary>
	/// A run of more than five of these characters in a row ends the match.
	/// </summary>
	private static readonly int max_punc_chunk_len = 5;
	private static readonly string filter_file_name = "curse.txt";

	public curse_filter_impl() {}
	
	public static string get_filter_file_name()
	{
		return filter_file_name;
	}

	// 욕설 파일을 읽기
	public bool load_from_content(string content)
	{
        if (content == null)
            return false;


        // An empty line marks only the root as leaf. match never reads the root's flag, so empty
        // lines add no word.
        string[] curse_list = content.Split(new string[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);


        for (int i = 0; i < curse_list.Length; ++i)
        {
            // Words are lowercased here because match and filtering compare against lowercased
            // text.
            add_curse_word(curse_list[i].ToLower());
        }

        return true;
	}

	// 욕설 파일을 읽기
	public bool load_from_file(string file_path)
	{
        if (file_path == null) return false;

        StreamReader sr = new StreamReader(Path.Combine(file_path, filter_file_name));
        string content = sr.ReadToEnd();

        // remove \n.       
        string[] curse_list = content.Split(new string[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);

        for (int i = 0; i < curse_list.Length; ++i)
        {
            add_curse_word(curse_list[i].ToLower());
        }

        sr.Close();
        return true;
	}

	// 욕설 추가
	public bool add_curse_word(string val)
	{
		// Words longer than 256 characters return false. The loaders ignore this result, so such
		// words are simply skipped.
		if (val.Length > max_curse_word_len) return false;
		
		curse_char_node node	= m_root_node;
		for (int i = 0; i < val.Length; i++)
			node				= node.add_child(val[i].ToString());

		node.leaf_node			= true;

		return true;
	}

	// 유효한 단어인가?
	public bool is_valid(string val)
	{
		if (val == null) return false;
		string text = val.ToLower();

		for (int i = 0; i < text.Length; i ++)
		{
			// Tries a match at every start position, so a listed word is found anywhere in the
			// text.
			string sub_string = text.Substring(i, text.Length - i);

			if (match(sub_string) > 0)
			{                
                return false;
			}
		}

        return true;
	}

	// 욕설인가 (욕설 부분을 *로 바꿔주기)
	public string filtering(string val)
	{
		if(val == null) return null;
		
		string text = val.ToLower();
		string str = val;
        // StringBuilder : 문자열을 변경 가능하다
        StringBuilder sb = new StringBuilder(str);

		for (int i = 0; i < text.Length; i++)
		{
			string sub_string = text.Substring(i, text.Length - i);
			
			// If "bc" is listed, "abcd" matches 2 at i=1 and becomes "a**d". The length never
			// changes, so i still indexes the same characters in sb and text.
			int square_len = match(sub_string);
			if (square_len > 0)
            {
                        // StringBuilder에 저장 후 Len 값 만큼 Remove시키기 나중에 문자열로 빼기
                        sb.Insert(i, "*", square_len);
                        sb.Remove(i + square_len, square_len);                        
            }

		}

        str = sb.ToString();
        		return str;	
	}

	// 욕설 비교
	public int match(string val)
	{
        //#1 현재 문자열이 욕설 리스트에 있는지 판단후 욕설 크기를 리턴
        if (val == null) return 0;
		if (m_root_node == null) return 0;

        curse_char_node curr_node = m_root_node;
        // Holds the length through the last leaf reached, so the longest listed word from position
        // 0 wins. The value is 0 when no word matches.
        int ret_val_len = 0;    // 리턴해줄 욕설 문자열 길이
        int punctuation_Count = 0;  // 키보드 입력자를 셈
                
        // ar(agrument)
        for (int arg_index = 0; arg_index < val.Length; arg_index++)
		{
			curse_char_node temp_node = curr_node.find_child(val[arg_index].ToString());
			if (temp_node != null)
			{
				// 욕설이면 현재 인덱스 + 1을 욕설 리스트 크기 인정해줌
				if (temp_node.leaf_node)
					ret_val_len = arg_index + 1;

				punctuation_Count = 0;
				curr_node = temp_node;
			}
			// 만약 특수문자 or 짬뽕을 입력하였다면...
			else if (is_punctutation(val[arg_index].ToString()))
			{
				punctuation_Count++;
				
				// punctuation_Count:입력된 키보드 수, max_punc_chunk_len: 키보드 5개이하는 욕설 체크 cancel
                if (arg_index == 0 || punctuation_Count > max_punc_chunk_len)
                {
					break;
				}
			}
			else
                break;
		}
        return ret_val_len;         
    }

	// 짬뽕문자 여부 확인하여 리턴
	public bool is_punctutation(string val)
	{
        bool ret_val = false;   // 짬뽕 문자 플래그

        // curse_filter 기본 세팅 안에 val에 해당된 문자를 찾음
        int index = m_cheating_char.IndexOf(val);

        // 입력된 키보드문자가 기본 문자인지에 대한 판단
        if (index != -1)
            ret_val = true;

        return ret_val;
    }
}
}
}
