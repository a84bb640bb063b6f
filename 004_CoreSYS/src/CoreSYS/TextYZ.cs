/*
 * Evaluates a condition expression in Where against the string in Value. GetValueList splits the
 * expression into rule tokens and the operator characters ^ ( ) | &. GetAllBoolValue runs the
 * check that matches each rule token on the value and writes 'T' or 'F' in its place.
 * GetProcessValueList reorders that character string into postfix by precedence, and Compute
 * reduces it to one bool. The public static checks (integer, decimal, date, ID number, phone,
 * length, repeat, pair, like) can also be called directly.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.Globalization;

namespace CoreSYS{
     /// <summary>
     /// 是否规则表达式
     /// </summary>
	public partial class TextYZ {
		/// <summary>
		/// Run overwrites this shared instance's Value and Where on every call, so concurrent
		/// calls on it share this state; Validate uses its own instance per call.
		/// </summary>
		public static TextYZ Instance = new TextYZ();//正则表达式处理类
		/// <summary>
		/// The string being checked; every rule in Where is applied to this same value.
		/// </summary>
		public string Value;//表达式
		/// <summary>
		/// The condition expression; Run() returns false while this is null.
		/// </summary>
		public string Where;//条件
        /// <summary>
        /// Leaves Value and Where null, so Run() returns false until they are set.
        /// </summary>
        public TextYZ()
        {
        }
        /// <summary>
        /// 是否为正则表达式的判断
        /// </summary>
        /// <param name="text"></param>
        /// <param name="op"></param>
        /// <returns></returns>
        public static bool Validate(string text, string op)
        {
            return new TextYZ().Run(text, op);
        }
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="v">值</param>
        /// <param name="e">判断条件</param>
		public TextYZ(string v, string e) {
			// Stores the pair so that the parameterless Run() can evaluate it later.
			Value = v;
			Where = e;
		}
        /// <summary>
        /// 执行 
        /// </summary>
        /// <param name="v">值</param>
        /// <param name="e">判断条件</param>
        /// <returns>返回判断是否正确 true 表示正确 false表示错误</returns>
		public bool Run(string v, string e) {
			// An empty condition passes at once and skips the assignments below, so the fields
			// keep whatever they held before.
			if(e == "") {
                return true;
            }

			Value = v;
			Where = e;
			return Run();
		}
        /// <summary>
        /// 执行
        /// </summary>
        /// <returns>返回判断是否正确 true 表示正确 false表示错误</returns>
		public bool Run() {
			// Checked here because GetValueList turns null into two empty tokens instead of an
			// empty list.
			if(Where == null) {
                return false;
            }

			List<string> lis = GetValueList(Where);
			// An expression with no tokens at all, such as an empty Where set directly on the
			// field, counts as satisfied.
			if(lis.Count == 0) {
                return true;
            }

			// Produces a string of 'T', 'F' and operator characters, for example "T&(F|T)".
			string values = GetAllBoolValue(lis, Value);

			// Converts to postfix; for example "T&(F|T)" becomes T F T | &.
			List<char> op = GetProcessValueList(values);
			return Compute(op);
		}
        /// <summary>
        /// 获得规则表达式
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
		private string GetRegexValue(string a) {
            // Returns a rule key for a token: null for tokens shorter than two characters, a fixed
            // key for some recognised prefixes, otherwise the token's first two characters.
            // GetAllBoolValue compares this key against string-table entries to pick a check.
            string j;

			if(a.Length < 2) {
                return null;
            }

			// A token whose first character matches entry 3144 is split on '`' and classified by
			// its third and fifth fields, so such a token needs at least five fields or
			// Split(...)[4] throws.
			if(a.Substring(0, 1) == Resources2.StringTable.GetString(3144) && a.Split('`')[2] == Resources2.StringTable.GetString(36224) && a.Split('`')[4] == Resources2.StringTable.GetString(36230)) {
                j = Resources2.StringTable.GetString(36238);
            } else if(a.Substring(0, 1) == Resources2.StringTable.GetString(3144) && a.Split('`')[2] == Resources2.StringTable.GetString(36260) && a.Split('`')[4] == Resources2.StringTable.GetString(36268)) {
                j = Resources2.StringTable.GetString(36274);
            } else if(a.Substring(0, 2) == Resources2.StringTable.GetString(36296)) {
				// For these two-character prefixes the key also depends on whether the token's
				// last character equals entry 36304, which selects between two different checks
				// for the same prefix.
				if(a.Substring(a.Length - 1, 1) == Resources2.StringTable.GetString(36304)) {
					j = Resources2.StringTable.GetString(36310);
				} else {
					j = Resources2.StringTable.GetString(36322);
				}
			} else if(a.Substring(0, 2) == Resources2.StringTable.GetString(36332)) {
				if(a.Substring(a.Length - 1, 1) == Resources2.StringTable.GetString(36304)) {
					j = Resources2.StringTable.GetString(36340);
				} else {
					j = Resources2.StringTable.GetString(36352);
				}
			} else if(a.Substring(0, 2) == Resources2.StringTable.GetString(36362)) {
				if(a.Substring(a.Length - 1, 1) == Resources2.StringTable.GetString(36304)) {
					j = Resources2.StringTable.GetString(36370);
				} else {
					j = Resources2.StringTable.GetString(36382);
				}
			} else if(a.Length == 3 && a.Substring(0, 3) == Resources2.StringTable.GetString(36392)) {
                j = Resources2.StringTable.GetString(36392);
			} else {
                j = a.Substring(0, 2);
			}

			return j;
		}
        /// <summary>
        /// 对值进行规则转换
        /// </summary>
        /// <param name="list"></param>
        /// <param name="a"></param>
        /// <returns></returns>
		private string GetAllBoolValue(List<string> list, string a) {
			// Starts as null; concatenating a char string onto null gives that string, so the
			// first append works without initialisation.
			string c = null;
			foreach (string b in list) {
				// The rule key picks the check; checks that need the rule's own arguments (Repeat,
				// Like, the comparisons, Pair) also receive the raw token b, and the others
				// receive only the value.
				string rule = GetRegexValue(b);
				if(rule == Resources2.StringTable.GetString(36274)) {
                    c += ToChar(Repeat(a, b)).ToString();
				} else if(rule == Resources2.StringTable.GetString(36392)) {
                    c += ToChar(IdentityCard(a)).ToString();
				} else if(rule == Resources2.StringTable.GetString(36410)) {
                    c += ToChar(Decimal(a)).ToString();
				} else if(rule == Resources2.StringTable.GetString(36402)) {
                    c += ToChar(Optional(a)).ToString();
				} else if(rule == Resources2.StringTable.GetString(28968)) {
				    c += ToChar(Required(a)).ToString();
				} else if(rule == Resources2.StringTable.GetString(36418)) {
				    c += ToChar(Integer(a)).ToString();
				} else if(rule == Resources2.StringTable.GetString(36426)) {
				    c += ToChar(Date(a)).ToString();
				} else if(rule == Resources2.StringTable.GetString(36434)) {
				    c += ToChar(Tel(a)).ToString();
				} else if(rule == Resources2.StringTable.GetString(36442)) {
				    c += ToChar(Character(a)).ToString();
				} else if(rule == Resources2.StringTable.GetString(36450)) {
				    c += ToChar(ChineseChar(a)).ToString();
				} else if(rule == Resources2.StringTable.GetString(36458)) {
				    c += ToChar(Like(a, b)).ToString();
				} else if(rule == Resources2.StringTable.GetString(36322)) {
				    c += ToChar(GreaterNum(a, b)).ToString();
				} else if(rule == Resources2.StringTable.GetString(36352)) {
				    c += ToChar(LessNum(a, b)).ToString();
				} else if(rule == Resources2.StringTable.GetString(36382)) {
				    c += ToChar(EqualNum(a, b)).ToString();
				} else if(rule == Resources2.StringTable.GetString(36310)) {
				    c += ToChar(Greater(a, b)).ToString();
				} else if(rule == Resources2.StringTable.GetString(36340)) {
				    c += ToChar(Less(a, b)).ToString();
				} else if(rule == Resources2.StringTable.GetString(36370)) {
				    c += ToChar(Equal(a, b)).ToString();
				} else if(rule == Resources2.StringTable.GetString(36238)) {
				    c += ToChar(Pair(a, b)).ToString();
				} else {
				    // Tokens matching no rule key, including the one-character operator tokens for
				    // which GetRegexValue returns null, are copied unchanged so the operators stay
				    // in the string.
				    c += b;
				}
			}

			return c;
		}
        /// <summary>
        /// 获得数值列表 以运算符号分组
        /// </summary>
        /// <param name="a">表达式</param>
        /// <returns>数值列表</returns>
		private List<string> GetValueList(string a) {
			// This branch is not reached from Run(), which returns false for a null Where first.
			if(a == null) { 
                return new List<string> { "", "" }; 
            } 

			char[] chars = a.ToCharArray ();
			List<string> list = new List<string>();
			string e = null;
			// Each operator character becomes its own token and closes the current operand. For
			// example "ab&(cd|ef)" gives ["ab","&","(","cd","|","ef",")"]. Consecutive operators
			// produce no empty tokens because e is null between them.
			for(int i = 0; i < chars.Length; i++) {
				if(chars[i] == '^' || chars[i] == '(' || chars[i] == ')' || chars[i] == '|' || chars[i] == '&') {
					if(e != null) {
                        list.Add(e);
                    }

					list.Add(chars[i].ToString());
					e = null;
				} else {
					e += chars[i].ToString();
				}
			}
			
			// Flushes the final operand, which has no operator after it to trigger the add.
			if(e != null) {
                list.Add(e);
            }

			return list;
		}
        /// <summary>
        /// 将true和false 转换为bool类型
        /// </summary>
        /// <param name="a">true和false的数值</param>
        /// <returns></returns>
		private bool ToBool(char a) {
			// Any character other than 'T', including an operator left in the list, reads as
			// false.
			return a == 'T' ? true : false;
		}

        /// <summary>
        /// 将bool转换为true和false
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
		private char ToChar(bool a) {
			return a ? 'T' : 'F';
		}

        /// <summary>
        /// 进行运算处理
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
		private bool Compute(List<char> list) {
			// Evaluates the postfix list in place. It finds an operator, replaces it with its
			// result, removes its operands and restarts the scan from the front. For example
			// [T,F,&] becomes [F] at a=2: list[2]=F, then indexes 1 and 0 are removed.
			for(int a = 0; a < list.Count; a++) {
				switch (list[a]) {
					case '^':
                        // '^' is unary NOT on the element just before it; at position 0 there is
                        // no operand, so it is skipped.
                        if(a < 1) {
                            continue;
                        }
                        list[a] = ToChar(!ToBool(list[a - 1]));
                        // Removing a-1 first keeps the index of a-2 unchanged for the binary cases
                        // below.
                        list.RemoveAt(a - 1);
                        // Setting a to 0 before the loop's increment resumes scanning at index 1;
                        // the list has shrunk, so earlier positions must be revisited.
                        a = 0;
                        break;
                    case '&':
                        if(a < 2) {
                            continue;
                        }
						list[a] = ToChar(ToBool(list[a - 1]) && ToBool(list[a - 2]));
                        list.RemoveAt(a - 1);
                        list.RemoveAt(a - 2);
                        a = 0;
                        break;
				    case '|':
				        if(a > 1) {
						    list[a] = ToChar(ToBool(list[a - 1]) || ToBool(list[a - 2]));
                            list.RemoveAt(a - 1);
                            list.RemoveAt(a - 2);
                            a = 0;
                        }
                        break;
				    default:
						break;
				}
			}


			// After reduction the single remaining element is the result. This reads index 0, so
			// an empty list would throw.
			return ToBool(list[0]);
		}

        /// <summary>
        /// 根据优先级设计运算方式
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
		private List<char> GetProcessValueList(string a) {
			// Shunting-yard conversion with precedence ^ above & above |. For example "T&F|T"
			// gives T F & T |: the '|' pops the pending '&' before it is pushed.
			char[] chars = a.ToCharArray ();
			List<char> op = new List<char>();
			Stack<char> stack = new Stack<char>();
			foreach (char c in chars) {
				switch (c) {
					case '^':
                        stack.Push(c);
                        break;
                    case '&': 
						// Only one pending '^' is popped here, since the condition is an if rather
						// than a loop.
						if(stack.Count > 0 && stack.Peek() == '^') {
                            op.Add(stack.Pop());
                        }

						stack.Push(c);
						break;
			        case '|': 
						while(stack.Count > 0 && (stack.Peek() == '^' || stack.Peek() == '&')) {
                            op.Add(stack.Pop());
                        }

						stack.Push(c);
						break;
			        case '(':
				        stack.Push(c);
				        break;
				    case ')':
						// Pops operators into the output until the matching '('. Parentheses must
						// balance, because Stack.Peek on an empty stack throws
						// InvalidOperationException.
						while (true) {
							if(stack.Peek() == '(') {
								stack.Pop();
								break;
							}

							op.Add(stack.Pop());
						}
                        break;
					// 'T', 'F' and any other character go straight to the output as operands.
					default:
						op.Add(c);
						break;
				}
			}

			// Operators still waiting after the scan are emitted from the top of the stack down,
			// highest-priority last-pushed first.
			while(stack.Count > 0) {
                op.Add(stack.Pop());
            }

			return op;
		}
        /// <summary>
        /// 检查正则表达式
        /// </summary>
        /// <param name="reg"></param>
        /// <param name="v"></param>
        /// <returns></returns>
        public static bool IsRegex(string reg, string v) {
			// Builds a new Regex on every call; IsMatch finds a match anywhere in v unless the
			// pattern itself is anchored.
			return new Regex(reg).IsMatch(v);
		}
        /// <summary>
        /// 检查字符串是为整型数据
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
		public static bool Integer(string v) {
			// 正整数或负整数
			if(v == null) { 
                return false;
            }
			if(v.Length == 0) { 
                return false; 
            }
			// One leading minus sign is stripped before the pattern test, so "-12" is tested as
			// "12" and "-" alone is tested as an empty string.
			if(v[0] == '-') {
				v = v.Substring(1, v.Length - 1);
			}

			return IsRegex(Resources2.StringTable.GetString(36466), v);
		}
        /// <summary>
        /// 检查字符是否是小数值
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
		public static bool Decimal(string v) {
			// 正小数或负小数
			if(v == null) { 
                return false; 
            }

			// The same sign handling as Integer; an empty string fails before the pattern is
			// applied.
			if(v.Length > 0) {
				if(v[0] == '-') {
                    v = v.Substring(1, v.Length - 1);
                }
			}
			else if(v.Length == 0) {
                return false;
            }

			return IsRegex(Resources2.StringTable.GetString(36486), v);
		}

        /// <summary>
        /// 检查是否为正确的日期格式   包括时间
        /// </summary>
        /// <param name="v">日期格式  支持 2013-05-13 12:22:33  2013年5月13日 12:22:33  2013年5月13日  2013/5/13  2013年5月13日 12点12分12秒  2013年5月13日 12点 12/12:12:12</param>
        /// <returns></returns>
		public static bool Date(string v) {
            // Strings accepted by CommonHelper.isTime pass without the pattern test.
            if (CommonHelper.isTime(v)) {
                return true;
            }

            // The string is normalised by deleting one string-table entry and replacing matches of
            // a pattern with entry 560 before the final pattern test.
            v = v.Replace(Resources2.StringTable.GetString(4232), "");
            v = Regex.Replace(v, Resources2.StringTable.GetString(36522), Resources2.StringTable.GetString(560));

            return IsRegex(Resources2.StringTable.GetString(36546), v);
		}
        /// <summary>
        /// 检查字符类型是否为大于数值类型
        /// </summary>
        /// <param name="v"></param>
        /// <param name="s"></param>
        /// <returns></returns>
		public static bool GreaterNum(string v, string s) {
			// Drops the token's first two characters, the rule prefix, to get the comparison
			// operand.
			string a = s.Substring(2, s.Length - 2);
            int a1;
            int a2;

            // Date comparison is tried first, so strings accepted by both Date and Integer are
            // compared as dates.
            if (Date(v) && Date(a)) {
		        return DateTime.Compare(Convert.ToDateTime(v), Convert.ToDateTime(a)) > 0;
		    }
            if (Integer(v) && Integer(a)) {
		        // Integer only checks the pattern, so TryParse still rejects digits beyond the int
		        // range; for example "99999999999" makes the method return false.
		        if (int.TryParse(v, out a1) && int.TryParse(a, out a2)) {
		            return a1 > a2;
		        }
		    }
		    return false;
        }
        /// <summary>
        /// 检查数值是否小于指定的数值
        /// </summary>
        /// <param name="v">数值</param>
        /// <param name="s">指定数值</param>
        /// <returns></returns>
		public static bool LessNum(string v, string s) {
			// The same scheme as GreaterNum with the opposite comparison; any pair that is neither
			// two dates nor two parsable ints gives false.
			string alf = s.Substring(2, s.Length - 2);
		    int a1, a2;
			if(Date(v)) {
		        if(Date(alf)) {
		            return DateTime.Compare(Convert.ToDateTime(v), Convert.ToDateTime(alf)) < 0;
		        }
			}
			if(Integer(v) && Integer(alf)) {
			    if (int.TryParse(v,out a1) && int.TryParse(alf,out a2)) {
			        return a1 < a2;
			    }
			}

			return false;
		}
        /// <summary>
        /// 检查数值只否等于指定的数值
        /// </summary>
        /// <param name="v"></param>
        /// <param name="s"></param>
        /// <returns></returns>
		public static bool EqualNum(string v, string s) {
			// The same scheme as GreaterNum with equality; mixed kinds, such as a date against an
			// integer, give false.
			string a = s.Substring(2, s.Length - 2);
			int a1, a2;
			if (Date(v)) {
                if(Date(a)) {
                    return DateTime.Compare(Convert.ToDateTime(v), Convert.ToDateTime(a)) == 0;
                }
			}
			if (Integer(v)) {
			    if (Integer(a)) {
                    if(int.TryParse(v, out a1) && int.TryParse(a, out a2)) {
                        return a1 == a2;
                    }
                }
			}

			return false;
		}
        /// <summary>
        /// 检查字符串是否是有效的身份证格式
        /// </summary>
        /// <param name="v"></param>
        /// <param name="newSFZ"></param>
        /// <returns></returns>
		public static bool IdentityCard(string v, ref string newSFZ) {
			// Cleared first so that a caller always gets a defined value. It is filled with the
			// normalised lowercase number only once the format check below passes.
			newSFZ = "";
			if(v.Length != 15 && v.Length != 18) {
                return false;
            }

            string identityCard = v;
			// Indexed by the number's first two digits; a null slot or an index past the end
			// rejects the number.
			string[] tabArray = new string[]{
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				Resources2.StringTable.GetString(37110),
				Resources2.StringTable.GetString(37118),
				Resources2.StringTable.GetString(37126),
				Resources2.StringTable.GetString(37134),
				Resources2.StringTable.GetString(37142),
				null,
				null,
				null,
				null,
				null,
				Resources2.StringTable.GetString(37156),
				Resources2.StringTable.GetString(37164),
				Resources2.StringTable.GetString(37172),
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				Resources2.StringTable.GetString(37182),
				Resources2.StringTable.GetString(37190),
				Resources2.StringTable.GetString(37198),
				Resources2.StringTable.GetString(37206),
				Resources2.StringTable.GetString(37214),
				Resources2.StringTable.GetString(37222),
				Resources2.StringTable.GetString(37230),
				null,
				null,
				null,
				Resources2.StringTable.GetString(37238),
				Resources2.StringTable.GetString(37246),
				Resources2.StringTable.GetString(37254),
				Resources2.StringTable.GetString(37262),
				Resources2.StringTable.GetString(37270),
				Resources2.StringTable.GetString(37278),
				null,
				null,
				null,
				Resources2.StringTable.GetString(37286),
				Resources2.StringTable.GetString(37294),
				Resources2.StringTable.GetString(37302),
				Resources2.StringTable.GetString(37310),
				Resources2.StringTable.GetString(37318),
				null,
				null,
				null,
				null,
				null,
				null,
				Resources2.StringTable.GetString(37326),
				Resources2.StringTable.GetString(37334),
				Resources2.StringTable.GetString(37342),
				Resources2.StringTable.GetString(37350),
				Resources2.StringTable.GetString(37358),
				null,
				null,
				null,
				null,
				null,
				Resources2.StringTable.GetString(37366),
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				Resources2.StringTable.GetString(37374),
				Resources2.StringTable.GetString(37382),
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				Resources2.StringTable.GetString(37390)
			};
			// The expected check characters, indexed by the weighted digit sum modulo 11.
			string[] valCodeArr = new string[]{
				Resources2.StringTable.GetString(37398), 
				Resources2.StringTable.GetString(554), 
				Resources2.StringTable.GetString(566), 
				Resources2.StringTable.GetString(37404), 
				Resources2.StringTable.GetString(37410), 
				Resources2.StringTable.GetString(37416), 
				Resources2.StringTable.GetString(37422), 
				Resources2.StringTable.GetString(37428), 
				Resources2.StringTable.GetString(37434), 
				Resources2.StringTable.GetString(37440), 
				Resources2.StringTable.GetString(28984)};

			if(v.Length == 15) {
				// A 15-character number is converted by per15To18, and all later checks except the
				// checksum run on the converted form.
				identityCard = per15To18(identityCard);
			}

			double val = 0d;

			// 格式的正则表达式：身份证最后一位只能是数字和大小写x
			if(!new Regex(Resources2.StringTable.GetString(37446)).Match(identityCard).Success) {
                return false;
            }

			identityCard = identityCard.ToLower();
			newSFZ = identityCard;

			// The first two characters are parsed as an int to index tabArray, so values of 96 or
			// more are rejected before indexing.
			if(int.Parse(identityCard.Substring(0, 2)) >= tabArray.Length) {
				return false;
			}

			if (tabArray[int.Parse(identityCard.Substring(0, 2))] == null) {
				return false;
			}

			DateTime varDOB;
            // Characters 6–9, 10–11 and 12–13 are joined with entry 560 and parsed as a date; a
            // number whose date part does not parse is rejected.
            if (DateTime.TryParse(identityCard.Substring(6, 4) + Resources2.StringTable.GetString(560) + identityCard.Substring(10, 2) + Resources2.StringTable.GetString(560) + identityCard.Substring(12, 2), out varDOB) == false)
				return false;

			// Numbers that arrived with 15 characters pass without the checksum test.
			if(v.Length == 15) {
                return true;
            }

			// Weight for position 17−i is 2^i mod 11: the first digit gets 2^17 mod 11 = 7 and the
			// seventeenth gets 2^1 mod 11 = 2. The digits are parsed with HexNumber, which gives
			// 0–9 their usual value.
			for(int i = 17; i > 0; i--) {
                val += (Math.Pow(2d, i) % 11d * int.Parse(identityCard[17 - i].ToString(), NumberStyles.HexNumber));
            }

			// The number was lowercased above, so the eighteenth character is uppercased again to
			// match the table entry.
			if(identityCard.Substring(17).ToUpper() != valCodeArr[(int)(val % 11d)]) {
				return false;
			}

			return true;
		}
        /// <summary>
        /// 检查身份证是否正确
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
		public static bool IdentityCard18(string v) {
			// 格式的正则表达式：身份证最后一位只能是数字和大小写x
			if(v.Length != 18) {
                return false;
            }

			// 18位身份证前17位的数字必须是数字
			if(!IsRegex(Resources2.StringTable.GetString(36466), v.Substring(0, 17))) {
                return false;
            }

			// An uppercase 'X' check character is accepted and lowercased, but a lowercase 'x' is
			// rejected outright.
			if(v[v.Length - 1] == 'X') {
				v = v.ToLower();
			} else if(v[v.Length - 1] == 'x') {
                return false;
            }

			string identityCard = v;
			string[] tabArray = new string[]{
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				Resources2.StringTable.GetString(37110), 
				Resources2.StringTable.GetString(37118), 
				Resources2.StringTable.GetString(37126), 
				Resources2.StringTable.GetString(37134), 
				Resources2.StringTable.GetString(37142), null, null,
				null, null, null, Resources2.StringTable.GetString(37156), Resources2.StringTable.GetString(37164), Resources2.StringTable.GetString(37172), 
				null, null, null, null, null, null, null, Resources2.StringTable.GetString(37182), Resources2.StringTable.GetString(37190), Resources2.StringTable.GetString(37198), Resources2.StringTable.GetString(37206), Resources2.StringTable.GetString(37214), 
				Resources2.StringTable.GetString(37222), Resources2.StringTable.GetString(37230), null, null, null, Resources2.StringTable.GetString(37238), Resources2.StringTable.GetString(37246), Resources2.StringTable.GetString(37254), Resources2.StringTable.GetString(37262), Resources2.StringTable.GetString(37270), 
				Resources2.StringTable.GetString(37278), null, null, null, Resources2.StringTable.GetString(37286), Resources2.StringTable.GetString(37294), Resources2.StringTable.GetString(37302), 
				Resources2.StringTable.GetString(37310), Resources2.StringTable.GetString(37318), null, null, null, null, null, null,
				Resources2.StringTable.GetString(37326), Resources2.StringTable.GetString(37334), Resources2.StringTable.GetString(37342), Resources2.StringTable.GetString(37350), Resources2.StringTable.GetString(37358), null,
				null, null, null, null, Resources2.StringTable.GetString(37366), null, null, null, null, null, null, null, null, null,
				Resources2.StringTable.GetString(37374), Resources2.StringTable.GetString(37382), null, null, null, null, null, null, null, null, Resources2.StringTable.GetString(37390)};
			string[] valCodeArr = new string[]{
				Resources2.StringTable.GetString(37398), 
				Resources2.StringTable.GetString(554), 
				Resources2.StringTable.GetString(566), 
				Resources2.StringTable.GetString(37404), 
				Resources2.StringTable.GetString(37410), 
				Resources2.StringTable.GetString(37416), 
				Resources2.StringTable.GetString(37422), 
				Resources2.StringTable.GetString(37428), 
				Resources2.StringTable.GetString(37434), 
				Resources2.StringTable.GetString(37440), 
				Resources2.StringTable.GetString(28984)};

			// The same area-code, birth-date and checksum tests as IdentityCard(v, ref newSFZ),
			// without the 15-character conversion and early return.
			if(int.Parse(identityCard.Substring(0, 2)) >= tabArray.Length) {
				return false;
            }

			if(tabArray[int.Parse(identityCard.Substring(0, 2))] == null) {
				return false;
            }

			DateTime varDOB;
            if (DateTime.TryParse(identityCard.Substring(6, 4) + Resources2.StringTable.GetString(560) + identityCard.Substring(10, 2) + Resources2.StringTable.GetString(560) + identityCard.Substring(12, 2), out varDOB) == false)
				return false;

			double val = 0d;
			for(int i = 17; i > 0; i--) {
                val += (Math.Pow(2d, i) % 11d * int.Parse(identityCard[17 - i].ToString(), NumberStyles.HexNumber));
            }

			if (identityCard.Substring(17).ToUpper() != valCodeArr[(int)(val % 11d)])
				return false;

			return true;
		}
        /// <summary>
        /// 检查是否是15位或者18位的身份证号
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
		public static bool IdentityCard15(string v) {
			// After conversion the checksum is always tested, unlike IdentityCard(v, ref newSFZ),
			// which skips it for 15-character input.
			v = per15To18(v);
			return IdentityCard18(v);
		}
        /// <summary>
        /// 是否是15位或者18位的身份证号
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
		public static bool IdentityCard(string v) {
            // Wrapper that discards the normalised number.
            string newStr = "";
			return IdentityCard(v, ref newStr);
		}
        /// <summary>
        /// 控制台打印方法
        /// </summary>
        /// <param name="a"></param>
        /// <param name="args"></param>
		static void Report(object a, params object[] args){
			// The object's ToString result is used as the composite format string, so braces in it
			// are read as placeholders for args.
			Console.WriteLine(a.ToString(), args);
		}
        /// <summary>
        /// 监听控制台
        /// </summary>
		static void WaitToExit () {
			Console.ReadLine();
		}
		static private void AttachDebuggers () {
			Debugger.Break ();
		}
        public static bool Character(string v){
            return IsRegex(Resources2.StringTable.GetString(37516), v);
        }
        public static bool ChineseChar(string v) {
            return IsRegex(Resources2.StringTable.GetString(37542), v);
        }
        public static bool Greater(string v, string s) {
            // Drops the two-character prefix and the last character. For example, a five-character
            // token yields its third and fourth characters as the length bound.
            string st = s.Substring(2, s.Length - 3);
            try {
                Convert.ToInt32(st);
                // Compares the value's length, not its numeric value; a bound that is not an int
                // is caught below and gives false.
                return v.Length > int.Parse(st);
            } catch (Exception e) {
                return false;
            }
        }
        public static bool Less(string v, string s) {
            string st = s.Substring(2, s.Length - 3);
            try {
                Convert.ToInt32(st);
                // The same parsing as Greater; true when the value is shorter than the bound.
                return v.Length < int.Parse(st);
            } catch (Exception e) {
                return false;
            }
        }
        public static bool Equal(string v, string s) {
            string s1 = s.Substring(2, s.Length - 3);
            try {
                // The same parsing as Greater without the extra Convert call; true when the length
                // equals the bound exactly.
                return v.Length == int.Parse(s1);
            } catch(Exception e) {
                return false;
            }
        }
		public static bool Like(string v, string s) {
			string a = "";
			// The third and last characters of the token decide the pattern's prefix and suffix.
			string bi = s.Substring(2, 1);
			string cc = s.Substring(s.Length - 1, 1);
			if(s.Split('`').Length >= 2) {
				// The second '`' field is the text to match; an exact match returns true before
				// any pattern is built.
				string d = s.Split('`')[1];
				if(d == v) { 
                    return true; 
                }
				if(bi != Resources2.StringTable.GetString(25874)) {
					a += Resources2.StringTable.GetString(37602);
                } else {
					a += Resources2.StringTable.GetString(37582);
                }

				// The text is inserted into the pattern as is, so any regex metacharacters in it
				// keep their regex meaning.
				a += d;
				if (cc != Resources2.StringTable.GetString(25874)) {
					a += Resources2.StringTable.GetString(37628);
				} else {
					a += Resources2.StringTable.GetString(37608);
				}
				return IsRegex(a, v);
			}

			return false;
		}
        public static bool Repeat(string v, string s) {
            // Needs at least four '`' fields: the second is the substring and the fourth the
            // required count.
            if (s.Split('`').Length >= 4){
                string xs = s.Split('`')[1];
                if (Integer(s.Split('`')[3])){
                    int t = int.Parse(s.Split('`')[3]);
                    int i = 0, beginIndex = 0;
                    // Counts non-overlapping occurrences: the first search starts at 0 and later
                    // ones start past the previous match. For example "abab" with "ab" finds
                    // indexes 0 and 2, so i is 2.
                    while ((beginIndex = v.IndexOf(xs, i == 0 ? beginIndex : beginIndex + xs.Length)) != -1){
                        i++;
                    }
                    return i == t;
                }
            }
            return false;
        }
        public static bool Pair(string v, string s) {
            if (v == null){
                return false;
            }
            else if (v == ""){
                return  false;
            }

            // The second and fourth '`' fields are the opening and closing strings, each counted
            // without overlap.
            string bs = s.Split('`')[1];
            string bbs = s.Split('`')[3];
            int x = 0, y = 0, beginIndex = 0, beginIndex2 = 0;
            while ((beginIndex2 = v.IndexOf(bbs, y == 0 ? beginIndex2 : beginIndex2 + bbs.Length)) != -1){
                y++;
            }
            while ((beginIndex = v.IndexOf(bs, x == 0 ? beginIndex : beginIndex + bs.Length)) != -1){
                x++;
            }
            // Both strings must occur at least once and the same number of times. For example
            // "(a)(b)" with "(" and ")" counts 2 and 2, giving true.
            if (x == 0) { 
                return false; 
            }
            if (y == 0){
                return false;
            }
            else{
                return x == y;
            }
        }
        public static bool Tel(string v) {
            // Passes if either of two string-table patterns matches.
            if(IsRegex(Resources2.StringTable.GetString(37634), v)) {
                return true;
            }
            if(IsRegex(Resources2.StringTable.GetString(37694), v)) {
                return true;
            }
            return false;
        }
        public static bool Optional(string v) {
            // Always passes, so an optional rule never changes the expression's result.
            return true;
        }
        public static bool Required(string v) {
            // A value made only of whitespace counts as missing.
            return v.Trim() != "";
        }
	}
}
