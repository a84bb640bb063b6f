/*
 * Validates a text value against a rule expression such as "%&^tel". Run splits the expression
 * into rule tokens and the operators ^ (not), & (and), | (or) and parentheses. GetTF then checks
 * each rule against Value and replaces it with 'T' or 'F'. Suffix reorders that string into
 * postfix, with ^ binding tighter than & and & tighter than |, and Verify folds the postfix into
 * one boolean. Value and Where are the instance state this path reads, so Run(v, e) overwrites
 * them first; the public static rule methods can also be called directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
namespace CoreSYS
{
	//文本验证
	public class TextYZ
	{
		/// <summary>
		/// Shared instance; any Run(v, e) call on it replaces its Value and Where, whereas YZ
		/// builds a new instance for every call.
		/// </summary>
		public static TextYZ ev = new TextYZ();
		//未验证的文本
		public string Value;
		//验证的文本格式
		public string Where;

		/// <summary>
		/// Region prefixes for identity numbers, indexed by the prefix's numeric value: slot 11
		/// holds "11", and slots for unlisted prefixes stay null, so a null slot marks an unknown
		/// region.
		/// </summary>
		private static readonly string[] area = CreateArea();

		private static string[] CreateArea()
		{
			string[] codes = {"11","12","13","14","15","21","22","23","31","32","33","34","35","36","37","41",
									"42","43","44","45","46","50","51","52","53","54","61","62","63","64","65","71","81","82","91"};
			// 92 slots so that the largest code, 91, is still a valid index.
			string[] areas = new string[92];
			foreach (string code in codes)
			{
				areas[int.Parse(code)] = code;
			}
			return areas;
		}

		//验证文本
		public static bool YZ(string text, string op)
		{
			return new TextYZ().Run(text, op);
		}
		public TextYZ()
		{
		}
		public TextYZ(string v, string e)
		{
			Value = v;
			Where = e;
		}

		//验证文本
		public bool Run(string v, string e)
		{
			// An empty expression passes any text, and Value and Where keep their old contents.
			if (e == "")
			{
				return true;
			}
			Value = v;
			Where = e;
			return Run();
		}
		//验证文本
		public bool Run()
		{
			// A null expression fails, while an expression that splits into no tokens passes.
			if (Where == null)
			{
				return false;
			}
			List<string> strings = Split(Where);
			string TF = "";
			if (strings.Count == 0) { return true; }
			// For Where "%&^tel" and a non-blank value that is not a phone number, GetTF yields
			// "T&^F", Suffix yields "TF^&", and Verify reduces that to T.
			TF = GetTF(strings, Value);
			List<char> chars = Suffix(TF);
			return Verify(chars);
		}
		//分解规则

		private string Format(string strs)
		{
			string str = null;
			// One-character tokens such as "%" or "c" are their own keys.
			if (strs.Length < 2)
			{
				return strs;
			}
			// A backtick token whose backtick-separated pieces have "aaa" at index 2 and "yz" at
			// index 4, as in "`<`aaa`>`yz", is a pair rule; " " and "r" there, as in "`ab` `2`r",
			// make a repeat rule.
			if (strs.Substring(0, 1) == "`" && strs.Split('`')[2] == "aaa" && strs.Split('`')[4] == "yz")
			{
				str = "配对";
			}
			else if (strs.Substring(0, 1) == "`" && strs.Split('`')[2] == " " && strs.Split('`')[4] == "r")
			{
				str = "重复";
			}
			else if (strs.Substring(0, 2) == "%`")
			{
				// A %, $ or # prefix followed by a backtick selects a comparison: with a trailing
				// backtick, as in "%`5`", the text's length is compared; otherwise, as in "%`10",
				// the text itself is compared as a date or an integer.
				str = "大于数";
				if (strs[strs.Length - 1] == '`')
				{
					str = "大于";
				}
			}
			else if (strs.Substring(0, 2) == "$`")
			{
				str = "小于数";
				if (strs[strs.Length - 1] == '`')
				{
					str = "小于";
				}
			}
			else if (strs.Substring(0, 2) == "#`")
			{
				str = "等于数";
				if (strs[strs.Length - 1] == '`')
				{
					str = "等于";
				}
			}
			else if (strs.Length == 3 && strs.Substring(0, 3) == "idc")
			{
				str = "idc";
			}
			else
			{
				// Every other rule is keyed by its whole token, except a like rule, which is keyed
				// by its opening "[".
				str = strs.Substring(0, 1) == "[" ? "[" : strs;
			}
			return str;
		}
		//取出验证所对应的真假值
		private string GetTF(List<string> strs, string v)
		{
			// Each recognised rule token becomes one 'T' or 'F' from its check; operator tokens
			// and tokens with no key fall through and are appended unchanged, so the result mixes
			// letters with ^, &, |, ( and ).
			string TF = null;
			for (int i = 0; i < strs.Count; i++)
			{
				string d = Format(strs[i]);
				if (d != null)
				{
					Dictionary<string, int> keyValuePairs = new Dictionary<string, int>()
					{
						{"json(text)",0},
						{ "%",1},
						{ "123(num)",2},
						{"`integer`",3 },
						{"date",4 },
						{"idc",5 },
						{"tel",6 },
						{"zh_c",7 }, {"c",8},
						{"[",9 },
						{"大于数",10},
						{"小于数",11}, {"等于数",12},
						{ "大于",13},
						{"小于",14},
						{ "等于",15},
						{"配对",16 },
						{"重复", 17}
					};
					if (keyValuePairs.TryGetValue(d, out int value))
					{
						switch (value)
						{
							case 0:
								TF += BooltoTF(Optional(v));
								continue;
							case 1:
								TF += BooltoTF(Required(v));
								continue;
							case 2:
								TF += BooltoTF(Decimal(v));
								continue;
							case 3:
								TF += BooltoTF(Integer(v));
								continue;
							case 4:
								TF += BooltoTF(Date(v));
								continue;
							case 5:
								TF += BooltoTF(IdentityCard(v));
								continue;
							case 6:
								TF += BooltoTF(Tel(v));
								continue;
							case 7:
								TF += BooltoTF(Character(v));
								continue;
							case 8:
								TF += BooltoTF(ChineseChar(v));
								continue;
							case 9:
								// Comparison, like, pair and repeat rules also receive the raw
								// token so they can read their arguments from it.
								TF += BooltoTF(Like(v, strs[i]));
								continue;
							case 10:
								TF += BooltoTF(GreaterNum(v, strs[i]));
								continue;
							case 11:
								TF += BooltoTF(LessNum(v, strs[i]));
								continue;
							case 12:
								TF += BooltoTF(EqualNum(v, strs[i]));
								continue;
							case 13:
								TF += BooltoTF(Greater(v, strs[i]));
								continue;
							case 14:
								TF += BooltoTF(Less(v, strs[i]));
								continue;
							case 15:
								TF += BooltoTF(Equal(v, strs[i]));
								continue;
							case 16:
								TF += BooltoTF(Pair(v, strs[i]));
								continue;
							case 17:
								TF += BooltoTF(Repeat(v, strs[i]));
								continue;
						}
					}
				}
				TF += strs[i];
			}
			return TF;
		}
		//分割规则
		private List<string> Split(string v)
		{
			// A null expression gives two empty tokens.
			if (v == null) { return new List<string>() { "", "" }; }
			char[] charArray = v.ToCharArray();
			List<string> list = new List<string>();
			string strs = null;
			for (int i = 0; i < charArray.Length; i++)
			{
				// Each of ^ ( ) | & becomes its own token and ends the current run, so "%&^tel"
				// gives "%", "&", "^", "tel"; rule text therefore cannot contain these characters.
				if (charArray[i] == '^' || charArray[i] == '('|| charArray[i] == ')' || charArray[i] == '|' || charArray[i] == '&')
				{
					if (strs != null)
					{
						list.Add(strs);
					}
					list.Add(charArray[i].ToString());
					strs = null;
				}
				else
				{
					strs += charArray[i].ToString();
				}
			}
			if (strs != null)
			{
				list.Add(strs);
			}
			return list;
		}

		//TF转布尔
		private bool TFtoBool(char n)
		{
			if (n == 'T')
			{
				return true;
			}
			return false;
		}

		// 布尔转TF
		private char BooltoTF(bool n)
		{
			if (n)
			{
				return 'T';
			}
			return 'F';
		}
		//将字符串转为逻辑运算

		private bool Verify( List<char> charArray)
		{
			// Evaluates the postfix list in place: at each operator, the operands just before it
			// are combined into the operator's slot, the consumed ones are removed and the scan
			// restarts. ^ negates one operand; & and | combine two. For "TF^&", ^ turns F into T,
			// giving "TT&", then & leaves "T". An operator with too few operands before it is
			// skipped.
			for (int i = 0; i < charArray.Count; i++)
			{
				switch (charArray[i])
				{
					case '^':
						if (i < 1)
						{
							break;
						}
						charArray[i] = BooltoTF(!TFtoBool(charArray[i - 1]));
						charArray.RemoveAt(i - 1);
						// After the reset, the loop's increment resumes the scan at index 1, which
						// is enough because an operator always needs an operand before it.
						i = 0;
						break;
					case '&':
						if (i < 2)
							break;
						charArray[i] = BooltoTF(TFtoBool(charArray[i - 1]) && TFtoBool(charArray[i - 2]));
						charArray.RemoveAt(i - 1);
						charArray.RemoveAt(i - 2);
						i = 0;
						break;
					case '|':
						if (i < 2)
							break;
						charArray[i] = BooltoTF(TFtoBool(charArray[i - 1]) || TFtoBool(charArray[i - 2]));
						charArray.RemoveAt(i - 1);
						charArray.RemoveAt(i - 2);
						i = 0;
						break;
				}
			}

			return TFtoBool(charArray[0]);
		}
		/// <summary>
		/// Shunting-yard conversion to postfix: ^ is pushed and emitted after its operand, &amp;
		/// pops at most one waiting ^, and | pops every waiting ^ and &amp;. A ) pops back to its
		/// (, and leftover operators go at the end, so "T|F&amp;T" becomes "TFT&amp;|".
		/// </summary>
		private List<char> Suffix(string bds)
		{
			char[] chars = bds.ToCharArray();
			List<char> out1 = new List<char>();
			Stack<char> s1 = new Stack<char>();
			foreach (char ch in chars)
			{
				switch (ch)
				{
					case '^':
						s1.Push(ch);
						break;
					case '&':
						if (s1.Count > 0 && s1.Peek() == '^')
						{
							out1.Add(s1.Pop());
						}
						s1.Push(ch);
						break;
					case '|':
						while (s1.Count > 0 && (s1.Peek() == '^' || s1.Peek() == '&'))
						{
							out1.Add(s1.Pop());
						}
						s1.Push(ch);
						break;
					case '(':
						s1.Push(ch);
						break;
					case ')':
						while (true)
						{
							if (s1.Peek() == '(')
							{
								s1.Pop();
								break;
							}
							out1.Add(s1.Pop());
						}
						break;
					default:
						out1.Add(ch);
						break;

				}
			}
			while (s1.Count > 0)
			{
				out1.Add(s1.Pop());
			}
			return out1;
		}

		//规则算法
		//正则
		public static bool IsRegex(string reg, string v)
		{
			// A new Regex is built per call, and the pattern may match anywhere unless it anchors
			// itself.
			Regex regex = new Regex(reg);
			return regex.IsMatch(v);
		}

		public static bool Integer(string v)
		{
			// Null or empty text is not an integer. A leading '-' is removed first, so "-42" is
			// checked as "42".
			if (v == null || v.Length == 0) return false;
			if (v[0] == '-') v = v.Substring(1, v.Length - 1);
			string reg = "^(-)?[0-9]*$";
			return IsRegex(reg, v);
		}

		public static bool Decimal(string v)
		{
			if (v == null || v.Length == 0) return false;
			// Sign handling is the same as in Integer, so "-3.14" is checked as "3.14".
			if (v[0] == '-') v = v.Substring(1, v.Length - 1);
			string reg = "^[0-9]+.[0-9]+$";
			return IsRegex(reg, v);
		}
		public static bool Date(string v)
		{
			// Strips a literal "`date`" marker and replaces the exact sequence "年月日号/" with "-"
			// before matching; "2020-02-15" matches through the optional year, then month 02 and
			// day 15.
			v = v.Replace("`date`", "");
			v = Regex.Replace(v, "年月日号/", "-");
			string reg = @"^((((1[6-9]|[2-9]\d)\d{2})|(20|40|60|80|00))?(-?(02-?(0[1-9]|[12]\d))|(0[13578]|1[02]-?((0[1-9])|(1[0-9])|(2[0-9])|(3[01]))))|((0[469]|11)-?((0[1-9])|(1[0-9])|(2[0-9])|(30))))$";
			return IsRegex(reg, v);
		}

		//大于数字符串
		public static bool GreaterNum(string v, string s)
		{
			// The bound follows the two-character prefix, so "%`10" gives "10". Both sides are
			// compared as dates when both look like dates, otherwise as ints when both parse: for
			// v "25" the date test fails and 25 > 10 holds. Anything else fails.
			string o2 = s.Substring(2, s.Length - 2);
			if (Date(v) && Date(o2))
			{
				return DateTime.Compare(Convert.ToDateTime(v), Convert.ToDateTime(o2)) > 0;
			}
			if (Integer(v) && Integer(o2))
			{
				if (int.TryParse(v, out int x) && int.TryParse(o2, out int y))
				{
					return x > y;
				}
			}
			return false;
		}

		//小于数字符串
		public static bool LessNum(string v, string s)
		{
			// Same bound extraction and date-then-integer order as GreaterNum, testing x < y.
			string o2 = s.Substring(2, s.Length - 2);
			if (Date(v) && Date(o2))
			{
				return DateTime.Compare(Convert.ToDateTime(v), Convert.ToDateTime(o2)) < 0;
			}
			if (Integer(v) && Integer(o2))
			{
				if (int.TryParse(v, out int x) && int.TryParse(o2, out int y))
				{
					return x < y;
				}
			}
			return false;
		}
		//等于数字符串
		public static bool EqualNum(string v, string s)
		{
			// Same bound extraction and date-then-integer order as GreaterNum, testing x == y.
			string o2 = s.Substring(2, s.Length - 2);
			if (Date(v) && Date(o2))
			{
				return DateTime.Compare(Convert.ToDateTime(v), Convert.ToDateTime(o2)) == 0;
			}
			if (Integer(v) && Integer(o2))
			{
				if (int.TryParse(v, out int x) && int.TryParse(o2, out int y))
				{
					return x == y;
				}
			}
			return false;
		}

		//身份证验证
		public static bool IdentityCard(string v, ref string newSFZ)
		{
			// newSFZ only receives the input. Only all-digit strings of 15 or 18 characters go on;
			// the first two digits must name a filled area slot, and the characters from index 6
			// to 13 must parse as a date.
			newSFZ = v;
			if (v.Length == 15 || v.Length == 18)
			{
				string sfz = v;
				string[] charSFZ = { "1", "0", "X", "9", "8", "7", "6", "5", "4", "3", "2" };
				double checksum = 0;
				Regex ereg = new Regex(@"^[\d]*$");
				Match mth = ereg.Match(sfz);
				if (!mth.Success)
				{
					return false;
				}
				sfz = sfz.ToLower();
				if (int.Parse(sfz.Substring(0, 2)) >= area.Length) { return false; }
				if (area[int.Parse(sfz.Substring(0, 2))] == null) { return false; }
				string[] noArea = { sfz.Substring(6, 4), "-", sfz.Substring(10, 2), "-", sfz.Substring(12, 2) };
				DateTime time;
				if (!DateTime.TryParse(string.Concat(noArea), out time)) { return false; }
				if (v.Length == 15)
				{
					return true;
				}
				// Weights 2^i mod 11 for i from 17 down to 1 give 7, 9, 10, 5, 8, 4, 2, 1, 6, 3,
				// 7, 9, 10, 5, 8, 4, 2 over the first 17 digits; the sum mod 11 indexes charSFZ,
				// which must equal the 18th character.
				for (int i = 17; i > 0; i--)
				{
					checksum += Math.Pow(2, i) % 11 * int.Parse(sfz[17 - i].ToString(), System.Globalization.NumberStyles.HexNumber);
				}
				if (sfz.Substring(17).ToUpper() != charSFZ[(int)(checksum % 11)])
				{
					return false;
				}
				return true;
			}
			return false;
		}
		public static bool IdentityCard18(string v)
		{
				// Unlike IdentityCard, this accepts x or X as the last character; the region, date
				// and weighted checksum checks are the same.
				if (v.Length != 18)
				{
					return false;
				}
				string[] charSFZ = { "1", "0", "X", "9", "8", "7", "6", "5", "4", "3", "2" };
				if (!Z.isuint(v.Substring(0, 17)))
				{
					return false;
				}
				char last = v[v.Length - 1];
				if (last != 'x' && last != 'X' && !char.IsDigit(last))
				{
					return false;
				}
				v = v.ToLower();
				if (Convert.ToInt32(v.Substring(0, 2).ToLower()) < area.Length)
				{
					if (area[Convert.ToInt32(v.Substring(0, 2).ToLower())] == null)
					{
						return false;
					}
				}
				else
				{
					return false;
				}
				string[] noArea = { v.Substring(6, 4), "-", v.Substring(10, 2), "-", v.Substring(12, 2) };
				if (!DateTime.TryParse(string.Concat(noArea), out DateTime date)) { return false; }
				if (v.Length == 15)
				{
					return true;
				}
				double checksum = 0;
				for (int i = 17; i > 0; i--)
				{
					checksum += Math.Pow(2, i) % 11 * int.Parse(v[17 - i].ToString(), System.Globalization.NumberStyles.HexNumber);
				}
				if (v.Substring(17).ToUpper() != charSFZ[Convert.ToInt32(checksum % 11)])
				{
					return false;
				}
				return true;
		}
		public static bool IdentityCard15(string v)
		{
			// Converts to 18 characters with a computed check character, then validates that form.
			v = per15To18(v);
			return IdentityCard18(v);
		}

		public static bool IdentityCard(string v)
		{
			string newSFZ = "";
			return IdentityCard(v, ref newSFZ);
		}

		public static string per15To18(string perIDSrc)
		{
			int iSum = 0;
			int[] Wi = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };
			string[] ValideCode = { "1", "0", "X", "9", "8", "7", "6", "5", "4", "3", "2" };
			string perID = ""; int modNum;
			// Builds the 18-character form: the first 6 digits, "19" as the century, the next 9
			// digits, then a check character from the weighted sum mod 11, where a remainder of 2
			// appends "X". The input needs at least 15 digits.
			perID = perIDSrc.Substring(0, 6);
			perID = perID.Insert(6, "19");

			perID += perIDSrc.Substring(6, 9);

			for (int i = 0; i < 17; i++)
			{
				iSum += int.Parse(perID.Substring(i, 1)) * Wi[i];
			}
			modNum = iSum % 11;
			perID += ValideCode[modNum] + "";

			return perID;
		}
		/// <summary>
		/// Console and debugger helpers: WL writes formatted text, RL waits for a line and Break
		/// stops in an attached debugger.
		/// </summary>
		static void WL(object text, params object[] args)
		{
			Console.WriteLine(text.ToString(), args);
		}

		static void RL()
		{
			Console.ReadLine();
		}

		static void Break()
		{
			System.Diagnostics.Debugger.Break();
		}

		public static bool Character(string v)
		{
			// Matches exactly one lowercase ASCII letter; GetTF reaches this through the "zh_c"
			// key.
			string reg = "^[a-z]$";
			return IsRegex(reg, v);
		}
		//中文字符串
		public static bool ChineseChar(string v)
		{
			// Matches exactly one character in the range U+4E00 to U+9FA5; GetTF reaches this
			// through the "c" key.
			string reg = "^[\u4e00-\u9fa5]$";
			return IsRegex(reg, v);
		}
		//字符数大于
		public static bool Greater(string v, string s)
		{
			// The bound sits between the prefix and the trailing backtick, so "%`5`" gives "5" and
			// "hello!" passes with length 6. A bound that is not an int makes the rule fail
			// instead of throwing.
			string o2 = s.Substring(2, s.Length - 3);
			try
			{
				Convert.ToInt32(o2);
				return v.Length > int.Parse(o2);
			}
			catch (Exception)
			{
				return false;
			}
		}

		//字符数小于
		public static bool Less(string v, string s)
		{
			string o2 = s.Substring(2, s.Length - 3);
			try
			{
				Convert.ToInt32(o2);
				return v.Length < int.Parse(o2);
			}
			catch (Exception)
			{
				return false;
			}
		}

		//字符数等于
		public static bool Equal(string v, string s)
		{

			string o2 = s.Substring(2, s.Length - 3);
			try
			{
				// Same token layout as Greater; a non-numeric bound is caught and yields false.
				return v.Length == int.Parse(o2);
			}
			catch (Exception)
			{
				return false;
			}

		}

		//模糊验证
		public static bool Like(string v, string s)
		{
			string reg = "";
			// The token's third character sets the start, with "*" prefixing "[a-z]*" and anything
			// else anchoring with "^"; its last character sets the end the same way with "[a-z]*"
			// or "$". The text between the first two backticks goes into the pattern as a regex
			// fragment, unescaped.
			string o = s.Substring(2, 1);
			string end = s.Substring(s.Length - 1, 1);
			string o2 = s.Split('`')[1];
			if (o == "*")
			{
				reg += "[a-z]*";
			}
			else
			{
				reg += "^";
			}
			reg += o2;
			if (end == "*")
			{
				reg += "[a-z]*";
			}
			else
			{
				reg += "$";
			}
			return IsRegex(reg, v);
		}

		//字符数重复
		public static bool Repeat(string v, string s)
		{
			// Backtick pieces 1 and 3 are the search text and the expected count, as in "`ab`
			// `2`r".
			if (s.Split('`').Length < 4) { return false; }
			string o = s.Split('`')[1];
			if (!Integer(s.Split('`')[3])) { return false; }
			int expected = int.Parse(s.Split('`')[3]), count = 0, pos = 0;
			// Counts non-overlapping hits, because every search after the first starts past the
			// previous hit: "ab" in "abab" is found at 0 and 2, giving 2.
			while ((pos = v.IndexOf(o, count == 0 ? pos : pos + o.Length)) != -1)
			{
				count++;
			}
			return count == expected;
		}

		//精配
		public static bool Pair(string v, string s)
		{
			string o, o2;
			int countA = 0, countB = 0, posA = 0, posB = 0;
			if (v == null || v == "") { return false; }
			// Pieces 1 and 3 of the token are the two markers, as in "`<`aaa`>`yz"; both must
			// occur, and equally often, so "<a><b>", with two of each, passes.
			o = s.Split('`')[1];
			o2 = s.Split('`')[3];
			while ((posA = v.IndexOf(o, countA == 0 ? posA : posA + o.Length)) != -1)
			{
				countA++;
			}
			while ((posB = v.IndexOf(o2, countB == 0 ? posB : posB + o2.Length)) != -1)
			{
				countB++;
			}
			if (countA == 0) { return false; }
			if (countB == 0) { return false; }
			return countA == countB;
		}


		//电话格式手机或座机
		public static bool Tel(string v)
		{
			// The mobile form comes first: eleven digits starting with one of the listed prefixes.
			// Otherwise the second pattern accepts 400-prefixed numbers and landline forms with an
			// optional area code in ASCII or full-width parentheses.
			if (IsRegex("^(13[0-9]|14[01456879]|15[0-35-9]|16[2567]|17[0-8]|18[0-9]|19[0-35-9])\\d{8}$", v))
			{ return true; }
			if (IsRegex(@"^(400[0-9]{3}[0-9]{4})|(^((0?(\(|（)?)(10|2\d|[3-9]\d{2})(\)|）)?)[1-9]\d{2,7})|(\((10|2\d|[3-9]\d{2})?\)[1-9]\d{2,7}$)|[1-9]\d{2,7}$$", v))
			{
				return true;
			}
			return false;
		}

		public static bool Optional(string v)
		{
			// Always passes, so it contributes T wherever it is used.
			return true;
		}

		//不可为空
		public static bool Required(string v)
		{
			// Whitespace-only text counts as empty.
			if (v.Trim() == "")
			{
				return false;
			}
			return true;
		}
	}
}
