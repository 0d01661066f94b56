#if !(GAME_CLIENT)
using System.Collections.Generic;
using common;
using System.IO;
using System;

namespace common.module
{
    public class name_filter_impl : iname_filter
    {
		static readonly string filter_file_allowedchars = "name_allowedchars.txt";
		static readonly string filter_file_illegalwords = "name_illegalwords.txt";
        static readonly string filter_file_smwords = "preoccupancy_nickname.txt";

        List<string> m_allow_words = null;
        List<string> m_disallow_words = null;
        List<string> m_sm_words = null;

        public name_filter_impl()
        {
        }

        public static string get_filter_file_allowedchars()
        {
            return filter_file_allowedchars;
        }

        public static string get_filter_file_illegalwords()
        {
            return filter_file_illegalwords;
        }

        public static string get_filter_file_smwords()
        {
            return filter_file_smwords;
        }

        // contents 기반으로 셋팅할때 호출됨..
        public bool load_from_contets(string allowed_content, string illegal_content, string sm_content)
        {
            if (m_allow_words == null)
            {
                m_allow_words = new List<string>();

                load_content(allowed_content, m_allow_words);
            }

            if (m_disallow_words == null)
            {
                m_disallow_words = new List<string>();

                load_content(illegal_content, m_disallow_words);
            }

            if (m_sm_words == null)
            {
                m_sm_words = new List<string>();

                load_content(sm_content, m_sm_words);
            }

            return true;
        }

        public void load_content(string content, List<string> list)
        {
            string[] words = content.Split(new string[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);
            var i = 0;
            for (i = 0; i < words.Length; ++i)
            {
                list.Add(words[i]);
            }
        }

        // 일단 읽어온 컨텐츠를 모두 리스트에 넣자.. 어차피 컨텐츠양이 별로 없을듯..
		// file_path만 넣으면 알아서 _allowed_char와 _illegal_word를 붙입니다.
        public bool load_from_file(string file_path)
        {
            if (file_path == null)
                return false;
			
			
            if( m_allow_words == null )
            {
                var allowfile = file_path + filter_file_allowedchars;
                m_allow_words = new List<string>();
                load(allowfile, m_allow_words);
            }

            if( m_disallow_words == null)
            {
                var illegalfile = file_path + filter_file_illegalwords;
                m_disallow_words = new List<string>();
                load(illegalfile, m_disallow_words);
            }

            if (m_sm_words == null)
            {
                var illegalfile = file_path + filter_file_smwords;
                m_sm_words = new List<string>();
                load(illegalfile, m_sm_words);
            }

            return true;
        }

        public void load(string path, List<string> list)
        {
            StreamReader sr = new StreamReader(path);
            string content = sr.ReadToEnd();

            string[] words = content.Split(new string[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);
            var i = 0;
            for( i = 0; i < words.Length ; ++i )
            {
                list.Add(words[i]);
            }

            sr.Close();
        }
        
        // 비속어, 게임사용용어 리스트에서 해당 단어가 포함되어있으면 false
        public bool is_valid(string val)
        {
            string lowerVal = val.ToLower();

            foreach ( var disallowed_word in m_disallow_words )
            {
                string lowerWord = disallowed_word.ToLower();

                int word_len = lowerWord.Length;
                if (word_len == 0)
                    continue;

                for (int i = 0, length = lowerVal.Length - word_len + 1; i < length; ++i)
                {
                    int j = 0;
                    for (; j < word_len; ++j)
                    {
                        char ch = lowerVal[i + j];
                        char cw = lowerWord[j];
                        if (ch != cw)
                            break;
                    }

                    if (j == word_len)
                        return false;
                }
            }

            return true;
        }

        public bool is_allowd_char(string val)
        {
            if (m_allow_words == null ||  m_allow_words.Count == 0 )
                return true;

            foreach (var allowed_char in m_allow_words)
            {
                if (allowed_char.CompareTo(val) == 0)
                    return true;
            }
            return false;
        }

        public bool is_allowd_sm_char(string val)
        {
            if (m_sm_words == null || m_sm_words.Count == 0)
                return true;

            foreach (var allowed_char in m_sm_words)
            {
                if (allowed_char.CompareTo(val) == 0)
                    return true;
            }
            return false;
        }
    }
}
#endif
