#if !(GAME_CLIENT)
using common;
using System.Text.RegularExpressions;
using System;
using System.Linq;
using common.net.msg.web;

namespace common.module
{
    //옛날 파일이라 define 처리해놨습니다.
    public class name_inspector
    {
        icurse_filter m_curse_filter = null;
        iname_filter m_name_filter = null;

        static readonly int allow_to_spaces = 0;

        public name_inspector(icurse_filter di_curse_filter, iname_filter di_name_filter)
        {
            m_curse_filter = di_curse_filter;
            m_name_filter = di_name_filter;
        }

        public bool check_special_str(string val)
        {
            string match_str = @"(http|ftp|https):\/\/[\w\-_]+(\.[\w\-_]+)+([\w\-\.,@?^=%&amp;:/~\+#]*[\w\-\@?^=%&amp;/~\+#])?";
            Regex reg = new System.Text.RegularExpressions.Regex(match_str);

            if (reg.IsMatch(val))
            {
                return false;
            }

            return true;
        }

        public bool check_spaces_in_the_string(string val)
        {
            if (val.IndexOf(" ") == 0)
                return false;
            else if (val.LastIndexOf(" ") == val.Length - 1)
                return false;
            else if (val.Count(f => f == ' ') > allow_to_spaces)
                return false;

            return true;
        }

        public result check(string val)
        {
            if (val == null)
                return result.invalid_nickname;

            if (val.Length == 0)
                return result.invalid_nickname;

            if (val.Length > 8)
                return result.nick_is_too_long;

            if (val.Length < 2)
                return result.nick_is_too_short;

            if (m_curse_filter == null || m_name_filter == null)
                return result.invalid_nickname;
            
            if (!check_spaces_in_the_string(val))
                return result.nick_space;
            
            if (!check_special_str(val))
                return result.nick_special;

            if (!check_abuse(val))
                return result.nick_disallowed;

            if (!check_game_contents(val))
                return result.nick_disallowed;

            if (check_sm_contents(val))
                return result.nick_special;

            return result.success;
        }

        public bool check_abuse(string val)
        {
            return m_curse_filter.is_valid(val);
        }

        public bool check_game_contents(string val)
        {
            return m_name_filter.is_valid(val);
        }

        public bool check_sm_contents(string val)
        {
            return m_name_filter.is_allowd_sm_char(val);
        }
    }
}
#endif
