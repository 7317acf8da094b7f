/*
 * Evaluates a condition written like a SQL WHERE clause to true or false for one row of data.
 * getConditions splits the text into comparisons, parentheses and AND/OR separators. isValue then
 * turns each comparison into "True" or "False", reading field values through the virtual getValue,
 * and GetResultFromCondition folds the resulting list from left to right. The base getValue
 * returns null, so on this class every operand is compared as literal text.
 */
using SaftExport;
using System;
using System.Collections.Generic;
using System.Linq;
using Obdalin.Database.Migration;

namespace WindowsFormsApplication1
{
    class WBCObject
    {
		/// <summary>
		/// The base returns null, which isValue takes as "not a field", and it then compares the
		/// operand text itself.
		/// </summary>
		public virtual string getValue(string strFieldName, string strCondition, int nFieldPos = -1)
		{
            return null;
		}

		public virtual Type getTypeOfField(string strFielName)
		{
			return null;
		}

		/// <summary>
		///------------------------------------------------------------------------------ 
		/// Cette fonction retourne l'index du premier opérateur ou séparateur.
		///
		/// Parameters:
		/// strCondition : string - condition
		/// 
		/// Returns: int
		///------------------------------------------------------------------------------ 
		/// </summary>
		private int getFirstOperandOrSeparator(string strCondition, ref string strFoundSep, int nIndex = 0)
		{
			// The search ignores case and starts at nIndex. The earliest of the four separators
			// wins and is reported through strFoundSep in its lower-case form. OR and AND count
			// only with a space on each side, so a name such as ORDER_NO is not split.
			string[] arraySeparator = { "(", ")", " or ", " and " };

			int nFirstSeparator = -1;

			for (int nIndexArray = 0; nIndexArray < arraySeparator.Length; ++nIndexArray)
			{
				int nPosSeparatorInString = strCondition.ToUpper().IndexOf(arraySeparator[nIndexArray].ToUpper(), nIndex);
				if (nPosSeparatorInString != -1)
				{
					if (nFirstSeparator == -1)
					{
						nFirstSeparator = nPosSeparatorInString;

						strFoundSep = arraySeparator[nIndexArray];
					}
					else 
					{ 
						if (nPosSeparatorInString < nFirstSeparator)
						{
							nFirstSeparator = nPosSeparatorInString;

							strFoundSep = arraySeparator[nIndexArray];
						}
					}
				}
			}

			return nFirstSeparator;
		}

		/// <summary>
		///------------------------------------------------------------------------------ 
		/// Cette fonction retourne la condition sous forme de liste
		///
		/// Parameters:
		/// strCondition : string - condition d'affichage en format SQL
		/// 
		/// Returns: List<string>
		///------------------------------------------------------------------------------ 
		/// </summary>
		public List<string> getConditions(string strCondition)
		{
			List<string> listConditions = null;

			if (strCondition != null && strCondition != "")
			{
				listConditions = new List<string>();

				// Parentheses are padded with spaces so that " or " and " and " still match next
				// to them. For example, "A=1 or(B=2)" becomes "A=1 or ( B=2 ) ".
				strCondition = strCondition.Replace("(", " ( ");
				strCondition = strCondition.Replace(")", " ) ");

				string strFoundSeparator = "";

				int nPos = getFirstOperandOrSeparator(strCondition, ref strFoundSeparator);

				// Example: "A='1' and (B=2 or C=3)" gives "A='1'", " AND ", "(", " B=2", " OR ",
				// "C=3 ", ")", " ". A lone space before a separator is dropped, but a trailing one
				// is kept.
				while (nPos != -1)
				{
					string strOperand = strCondition.Substring(0, nPos);

					if (strOperand != "" && strOperand != " ")
						listConditions.Add(strOperand);

					if (strFoundSeparator != "")
						listConditions.Add(strFoundSeparator.ToUpper());

					strCondition = strCondition.Substring(nPos + strFoundSeparator.Length);

					strFoundSeparator = "";

					nPos = getFirstOperandOrSeparator(strCondition, ref strFoundSeparator);
				}

				if (strCondition != "")
					listConditions.Add(strCondition); // <- formule complete : ex : FIELD_NAME_1 = '7001' :
			}

			return listConditions;
		}

		/// <summary>
		///------------------------------------------------------------------------------ 
		/// Cette fonction vérifie si la condition en parametre correspond à la ligne courante.
		///
		/// Parameters:
		/// strCondition : string - condition d'affichage en format SQL
		/// 
		/// Returns: bool - vrai si la condition est vérifié
		///------------------------------------------------------------------------------ 
		/// </summary>
		public bool isValue(string strCondition, int nFieldPos = -1)
		{
			// A null or empty condition counts as true. A condition made only of spaces yields
			// false, because its single token is blanked and the fold starts from false.
			if (strCondition != "")
			{
				List<string> listConditions = getConditions(strCondition);

				if (listConditions != null && listConditions.Count > 0)
				{
					// The IN and NOT cases remove or insert tokens while this loop runs, so the
					// count is read again on every pass.
					for (int nIndex = 0; nIndex < listConditions.Count; ++nIndex)
					{
						if (listConditions[nIndex].Trim() == "")
							listConditions[nIndex] = "";
						else
						{
							switch (listConditions[nIndex])
							{
								case "(":
								case ")":
								case " AND ":
								case " OR ":
									break;

								default:
									string strOperand = "";
									List<string> listConditionsParam = new List<string>();


									// Splits the token into operand, operator and operand at the
									// first <, >, <=, >=, = or IN. For "B >= 2" the parts are "B
									// ", ">=" and " 2".
									for (int nIndexChar = 0; nIndexChar < listConditions[nIndex].Length; ++nIndexChar)
									{
										string strInOperator = "";
										bool bNotOperator = false;

										switch (listConditions[nIndex].ToUpper()[nIndexChar])
										{
											// NOT, in any case, as the first word of the token
											// ends the scan. It stays in the list as a token of
											// its own for GetResultFromCondition, and a comparison
											// written after it becomes the next token.
											case 'N':
												if (nIndexChar + 2 < listConditions[nIndex].Length && listConditions[nIndex].Substring(0, nIndexChar).Trim() == "")
												{
													if ((listConditions[nIndex].ToUpper() + " ").Substring(nIndexChar, 4) == "NOT ")
													{
														bNotOperator = true;
													}
												}
												break;

											case '<':
											case '>':
												if (nIndexChar + 1 < listConditions[nIndex].Length) // si < <= = > >=
												{
													if (listConditions[nIndex].Substring(nIndexChar + 1, 1) == "=") // si < <= = > >=
													{
														strInOperator = listConditions[nIndex].Substring(nIndexChar, 2);

														++nIndexChar;
													}
													else
														strInOperator = listConditions[nIndex].Substring(nIndexChar, 1);
												}
												else
													strInOperator = listConditions[nIndex].Substring(nIndexChar, 1);

												listConditionsParam.Add(strOperand);
												if (strInOperator != "")
													listConditionsParam.Add(strInOperator);

												strOperand = "";
												continue;

											case '=':
												strInOperator = listConditions[nIndex].Substring(nIndexChar, 1);

												listConditionsParam.Add(strOperand);
												if (strInOperator != "")
													listConditionsParam.Add(strInOperator);

												strOperand = "";
												continue;

											case 'I':
												if (nIndexChar + 2 < listConditions[nIndex].Length) // si IN etant soit suivi d'un espace soit d'une parenthese
												{
													// IN needs a space before it and a space or "("
													// after it. Its list comes from the tokens that
													// follow: for "X IN ('a','b')", the "(", "'a','b'"
													// and ")" tokens are taken out of the list, and the
													// comparison becomes "X", "IN", "'a','b'".
													if (strOperand.EndsWith(" ") && listConditions[nIndex].ToUpper().Substring(nIndexChar + 1, 1) == "N" && (listConditions[nIndex].Substring(nIndexChar + 2, 1) == " " || listConditions[nIndex].Substring(nIndexChar + 2, 1) == "("))
													{
														strInOperator = listConditions[nIndex].Substring(nIndexChar, 2);

														++nIndexChar;

														listConditionsParam.Add(strOperand.Trim());
														if (strInOperator != "")
															listConditionsParam.Add(strInOperator);

														if (nIndex + 2 < listConditions.Count)
														{
															int nNextParamPos = 0;

															if (listConditions[nIndex + 1].Trim().CompareTo("(") == 0)
																nNextParamPos = 1;

															listConditionsParam.Add(listConditions[nIndex + 1 + nNextParamPos].Trim());
															listConditions.RemoveAt(nIndex + 1);

															if (nNextParamPos > 0)
															{
																listConditions.RemoveAt(nIndex + 1);
																listConditions.RemoveAt(nIndex + 1);
															}
														}



														strOperand = "";

														nIndexChar += 2;
														continue;
													}
												}
												break;
										}

										if (bNotOperator)
										{
											if (listConditions[nIndex].Substring(nIndexChar + 3).Trim() != "")
												listConditions.Insert(nIndex + 1, listConditions[nIndex].Substring(nIndexChar + 3));
											listConditions[nIndex] = "NOT";
											strOperand = "";
											break;
										}

										strOperand += listConditions[nIndex][nIndexChar];
									}

									if (strOperand != "")
										listConditionsParam.Add(strOperand);


									if (listConditionsParam.Count > 0)
									{
										bool bResult = false;
										// The left operand is looked up as a field; the right
										// operand is always taken literally.
										string strFirstValue = getValue(listConditionsParam[0].Trim(), "", nFieldPos);
										if (strFirstValue == null)
										{
											strFirstValue = listConditionsParam[0].Trim();
										}

										switch (listConditionsParam.Count)
										{
											// For a single word, DEBIT or CREDIT in any case is
											// true; any other text is parsed as a boolean, and
											// text that does not parse is false. Any operand count
											// other than 1 or 3 leaves the result false.
											case 1:
												try
												{
													if (listConditionsParam[0].ToUpper().CompareTo("DEBIT") == 0 || listConditionsParam[0].ToUpper().CompareTo("CREDIT") == 0)
													{
														bResult = listConditionsParam[0].ToUpper().CompareTo("DEBIT") == 0 || listConditionsParam[0].ToUpper().CompareTo("CREDIT") == 0;
													}
													else
													{
														bResult = System.Convert.ToBoolean(listConditionsParam[0]);
													}
												}
												catch
												{
													bResult = listConditionsParam[0].ToUpper().CompareTo("DEBIT") == 0 || listConditionsParam[0].ToUpper().CompareTo("CREDIT") == 0;
												}
												break;

											case 3:
												switch (listConditionsParam[1].ToUpper())
												{
													case "=":
														// A quote on the right forces a text comparison
														// after quotes and spaces are stripped. Without a
														// quote, both sides are tried as numbers first.
														// Example: a field value "7001.0" equals 7001 but
														// not '7001'.
														if (listConditionsParam[2].IndexOf("'") != -1)
														{
															bResult = strFirstValue.Replace("'", "").Trim().CompareTo(listConditionsParam[2].Replace("'", "").Trim()) == 0;
														}
														else
														{
															try
															{
																bResult = System.Convert.ToDouble(strFirstValue) == System.Convert.ToDouble(listConditionsParam[2].Replace("'", "").Trim());
															}
															catch
															{
																bResult = strFirstValue.CompareTo(listConditionsParam[2].Replace("'", "").Trim()) == 0;
															}
														}
														break;

													case "<":
														// The ordering operators compare only numbers. If
														// either side does not parse, the result stays
														// false.
														try
														{
															bResult = System.Convert.ToDouble(strFirstValue) < System.Convert.ToDouble(listConditionsParam[2].Replace("'", "").Trim());

														}
														catch { }
														break;

													case ">":
														try
														{ bResult = System.Convert.ToDouble(strFirstValue) > System.Convert.ToDouble(listConditionsParam[2].Replace("'", "").Trim()); }
														catch { }
														break;

													case "<=":
														try
														{
															bResult = System.Convert.ToDouble(strFirstValue) <= System.Convert.ToDouble(listConditionsParam[2].Replace("'", "").Trim());
														}
														catch { }
														break;

													case ">=":
														try
														{ bResult = System.Convert.ToDouble(strFirstValue) >= System.Convert.ToDouble(listConditionsParam[2].Replace("'", "").Trim()); }
														catch { }
														break;

													case "IN":
														// IN matches when any comma-separated item, with
														// quotes removed, equals the left value.
														try
														{ bResult = listConditionsParam[2].Split(',').Any(strItem => strItem.Replace("'", "").Trim() == strFirstValue.Replace("'", "").Trim()); }
														catch { }
														break;
												}
												break;
										}

										// The comparison token is replaced in place by "True" or
										// "False" for the fold.
										listConditions[nIndex] = bResult.ToString();
									}
									break;
							}
						}
					}

					// GetResultFromCondition advances the index before reading, so the index
					// starts at -1.
					int nTokenIndex = -1;
					return GetResultFromCondition(listConditions, ref nTokenIndex);
				}
			}
			return true;
		}

		/// <summary>
		/// Folds the tokens after nIndex from left to right with no precedence. The running value
		/// starts false; AND and OR combine it with the next operand, and NOT ORs in the negation
		/// of its operand. nIndex is shared by reference, so a nested call leaves it on the last
		/// token it used, and the caller carries on from there. Example: True AND False OR True is
		/// read as (True AND False) OR True, which is true.
		/// </summary>
		public bool GetResultFromCondition(List<string> listConditions, ref int nIndex, bool bOneOperand = false)
		{
			bool bResult = false;

			++nIndex;

			while (nIndex < listConditions.Count)
			{
				if (listConditions[nIndex] == "")
				{
					++nIndex;
					continue;
				}

				switch (listConditions[nIndex].ToUpper().Trim())
				{
					case "OR":
						{
							if (nIndex + 1 < listConditions.Count)
							{
								try
								{
									bool bOperand = System.Convert.ToBoolean(listConditions[nIndex + 1]);

									bResult |= bOperand;

									++nIndex;
								}
								catch
								{
									// When the next token is not a boolean, such as "(" or "NOT",
									// a nested call evaluates one operand starting from it.
									bResult |= GetResultFromCondition(listConditions, ref nIndex, true);
								}
							}
							break;
						}

					case "NOT":
						{
							if (nIndex + 1 < listConditions.Count)
							{
								try
								{
									bool bOperand = System.Convert.ToBoolean(listConditions[nIndex + 1]);

									// NOT is folded with OR, so after a true value, NOT of
									// anything leaves the result true.
									bResult |= !bOperand;

									++nIndex;
								}
								catch
								{
									bResult |= !GetResultFromCondition(listConditions, ref nIndex, true);
								}
							}
							break;
						}

					case "AND":
						{
							if (nIndex + 1 < listConditions.Count)
							{
								try
								{
									bool bOperand = System.Convert.ToBoolean(listConditions[nIndex + 1]);

									bResult &= bOperand;

									++nIndex;
								}
								catch
								{
									bResult &= GetResultFromCondition(listConditions, ref nIndex, true);
								}
							}
							break;
						}

					// A group is evaluated in a nested call. A call made by the AND/OR/NOT
					// fallback for one operand then returns at once with nIndex on the ')', so
					// it consumes the whole group as that operand; any other call goes on.
					case "(":
						bResult |= GetResultFromCondition(listConditions, ref nIndex);
						if (bOneOperand)
							return bResult;
						break;


					// Returns to the call that opened the group, leaving nIndex on the ')' for the
					// caller to step past.
					case ")":
						// end of subfunction
						return bResult;

					default:
						try
						{
							// A boolean token on its own is ORed in, which sets the value for the
							// first operand. A token that is not a boolean is skipped, and the
							// rest of the list is folded in a nested call. Because that call
							// advances once more before reading, the token right after the skipped
							// one is passed over too.
							bool bOperand = System.Convert.ToBoolean(listConditions[nIndex]);

							bResult |= bOperand;
						}
						catch
						{
							++nIndex;
							bResult |= GetResultFromCondition(listConditions, ref nIndex);
						}
						break;
				}

				++nIndex;
			}

			return bResult;
		}
	}  
}
