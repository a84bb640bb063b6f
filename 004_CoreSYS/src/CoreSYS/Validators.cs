/*
 * Static checks for form input strings. Each method returns true when the value passes, or false
 * with a message in error for the first rule it broke. Every method sets error to an empty string
 * first, so it is never left unassigned, even on success. Checks run in a fixed order and stop at
 * the first failure. Character-set rules are handed to BoxSelector.
 */
using System;
using Ookii.Dialogs;

namespace CoreSYS
{
    public static class Validators
    {
        /// <summary>
        /// Rules apply in this order: not null or empty, parses as a long, greater than zero,
        /// exactly 11 characters.
        /// </summary>
        public static bool sj手机号(string 手机号, out string error)
        {
            error = "";
            long 整型手机号;
            if (手机号 == null || 手机号 == "")
            {
                error = "手机号是必填项";
                return false;
            }
            // long.TryParse with default styles accepts a leading sign or surrounding whitespace,
            // and those characters count toward the length below; for example "+1234567890" is 11
            // characters and passes.
            if (!long.TryParse(手机号, out 整型手机号))
            {
                error = "手机号必须是合法的十一位数字";
                return false;
            }
            // A value such as "-1234567890" parses, so it is rejected here, before the length
            // check.
            if (整型手机号 <= 0)
            {
                error = "手机号必须为正整数";
                return false;
            }

            // Length is taken from the original string, not the parsed number, so leading zeros
            // count: "01234567890" passes.
            if (手机号.Length != 11)
            {
                error = "手机号必须是合法的十一位数字";
                return false;
            }

            return true;
        }
        public static bool xm姓名(string 姓名, out string error)
        {
            error = "";
            if (姓名 == null || 姓名 == "")
            {
                error = "姓名是必填项";
                return false;
            }
            // The name must be 2 to 32 characters inclusive before BoxSelector.isHZ is consulted.
            if (姓名.Length <= 1)
            {
                error = "姓名太短";
                return false;
            }

            if(姓名.Length > 32)
            {
                error = "姓名太长";
                return false;
            }

            if (!BoxSelector.isHZ(姓名))
            {
                error = "姓名必须是汉字";
                return false;
            }

            return true;
        }
        public static bool js介绍(string 介绍, out string error)
        {
            error = "";
            // There is no emptiness rule here; an empty string passes and only more than 512
            // characters fails.
            if (介绍.Length > 512)
            {
                error = "介绍文字太长了~";
                return false;
            }
            return true;
        }
        public static bool zw职务( string 职务, out string error)
        {
            error = "";
            if (职务 == null || 职务 == "")
            {
                error = "职务是必填项";
                return false;
            }
            // Same sequence as the name check, but the accepted length is 2 to 10 characters.
            if (职务.Length <= 1)
            {
                error = "职务太短";
                return false;
            }

            if (职务.Length > 10)
            {
                error = "职务太长";
                return false;
            }

            if (!BoxSelector.isHZ(职务))
            {
                error = "职务必须是汉字";
                return false;
            }

            return true;
        }
        public static bool yz验证码(string 验证码, out string error)
        {
            error = "";
            if (验证码 == null || 验证码 == "")
            {
                error = "验证码是必填项";
                return false;
            }
            // Only presence and a maximum of 12 characters are checked; the characters themselves
            // are not.
            if (验证码.Length > 12)
            {
                error = "验证码太长了";
                return false;
            }

            return true;
        }
        public static bool mm密码(string 密码, out string error)
        {
            error = "";
            if (密码 == null || 密码 == "")
            {
                error = "密码是必填项";
                return false;
            }
            // Accepts 6 to 64 characters inclusive.
            if (密码.Length < 6)
            {
                error = "密码太短了";
                return false;
            }
            if (密码.Length > 64)
            {
                error = "密码太长了";
                return false;
            }

            return true;
        }
        public static bool gc过长(string txt, out string error)
        {
            error = "";
            // Unlike the other checks, null or empty is valid here and leaves error empty.
            if (txt == null || txt == "")
            {
                return true;
            }
            if (txt.Length > 512)
            {
                error = "输入过长";
                return false;
            }
            return true;
        }

        public static bool mm密码MD5(string 密码md5, out string error)
        {
            error = "";
            if (密码md5 == null || 密码md5 == "")
            {
                error = "密码是必填项";
                return false;
            }
            // Only presence and a maximum of 128 characters are checked; the content is not
            // checked against any hash format.
            if (密码md5.Length > 128)
            {
                error = "密码格式不正确";
                return false;
            }
            return true;
        }

        public static bool gs公司(String 公司, out string error)
        {
            error = "";
            if (公司 == null || 公司 == "")
            {
                error = "公司是必填项";
                return false;
            }
            // At least 5 characters are required, so a four-character value fails here.
            if (公司.Length <= 4)
            {
                error = "公司太短了";
                return false;
            }
            if (!BoxSelector.isHZorABC(公司))
            {
                error = "公司名只能由汉字或字母组成";
                return false;
            }
            // The upper limit is tested after the character check, so a 40-character value
            // containing disallowed characters reports the character error.
            if (公司.Length > 32)
            {
                error = "公司名太长了";
                return false;
            }
            return true;
        }
    }
}
