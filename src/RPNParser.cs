/*
 * Evaluates whitespace-separated reverse Polish expressions. Each entry point splits the text into
 * tokens and stacks them so they pop in reading order; evalrpn then takes one token at a time and
 * calls itself for the rest. Numbers go on a double stack and quoted or formatted text on a
 * separate string stack, and each operator pops its operands from there and pushes its result
 * back. Parenthesised commands, (> assignments and random selections are not executed here but
 * recorded as RPNAssignment objects in assiList. Parse and ParseScript start each run with fresh
 * stacks, while InnerParse, which EvalDisplayString uses for each %...% piece, runs on whatever
 * stacks are current; registers and the random generator persist across calls. ParseString
 * separately splits a display string into linked ConditionalFormatting nodes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace TormeLia
{
    /// <summary>
    /// All evaluation state lives in instance fields, so one instance must not evaluate two
    /// expressions at the same time; nested evaluation started from a display string runs on the
    /// same stacks as the expression that reached it.
    /// </summary>
    public class RPNParser
    {
        /// <summary>
        /// Numeric operand stack. Parse and ParseScript replace it with an empty one at the start
        /// of each run, while InnerParse keeps using whatever is already there.
        /// </summary>
        private Stack<double> dblStack;
        /// <summary>
        /// String operand stack for quoted text and %...% results. Only ParseScript creates it, so
        /// Parse and InnerParse work on whatever stack is already there.
        /// </summary>
        private Stack<string> strStack;
        /// <summary>
        /// Side effects collected during a run: parenthesised commands, (&gt; variable assignments,
        /// rndsel{ picks and, for ParseScript, a final "result" entry. Parse recreates the list but
        /// does not return it.
        /// </summary>
        private List<RPNAssignment> assiList;

        /// <summary>
        /// Only space and tab separate tokens, so "1\n2" stays one token and is reported as an
        /// unknown operator rather than read as two numbers.
        /// </summary>
        private char[] sp = { ' ', '\t' };
        /// <summary>
        /// Unknown tokens, plus (&gt; names of no recognised kind. Each is stored once, so evalrpn
        /// logs a given unknown operator only the first time until ResetErrors.
        /// </summary>
        public List<string> errorOps = new List<string>();
        /// <summary>
        /// Input strings whose evaluation threw. Parse and ParseScript log a failing input only on
        /// its first failure until ResetErrors clears the list.
        /// </summary>
        public List<string> errStrs = new List<string>();

        // registers for storage
        private double[] registers = new double[50];

        /// <summary>
        /// en-US culture. Its NumberFormat, stored in numberFormat, gives EvalDisplayString a '.'
        /// decimal separator whatever the machine's culture.
        /// </summary>
        public CultureInfo culture;
        public NumberFormatInfo numberFormat;
        /// <summary>
        /// The ConditionalFormatting nodes created for plain pieces, {if} and {end} by the last
        /// ParseString call, in creation order; each call replaces the list.
        /// </summary>
        List<TormeLia.SaitekPanels.XmlConfiguration.ConditionalFormatting> condStrStack;
        /// <summary>
        /// The seed is only the millisecond part of the clock (0 to 999), so instances created in
        /// the same millisecond produce identical rnd and rndsel{ sequences.
        /// </summary>
        Random rand = new Random(DateTime.Now.Millisecond);
        // degree/radian conversion factors
        const double degToRadFactor = 0.0174532925199432957692369076848861271344287188854172545609719144;
        const double radToDegFactor = 57.2957795130823208767981548141051703324054724665643215491602438612;
        /// <summary>
        /// Period used by rnor to bring radians into [0, 2π).
        /// </summary>
        const double twoPi = 6.283185307179586;

        /// <summary>
        /// The output number format is fixed at construction; assigning a different culture later
        /// does not update numberFormat, which EvalDisplayString reads.
        /// </summary>
        public RPNParser()
        {
            culture = new CultureInfo("en-US");
            numberFormat = culture.NumberFormat;
        }
        /// <summary>
        /// Clears both error lists, so unknown operators and failing inputs that were already
        /// logged get logged again on their next occurrence.
        /// </summary>
        public void ResetErrors()
        {
            errorOps.Clear();
            errStrs.Clear();
        }
        /// <summary>
        /// Evaluates one expression and returns the top of the numeric stack, or 0 when anything
        /// throws, for example when an operator pops an empty stack. Example: "3 4 + 2 *" pushes 3
        /// and 4, + leaves 7, 2 is pushed, and * leaves 14, which is returned.
        /// </summary>
        public double Parse(String rpnString)
        {
            double result = 0;
            // A null input is treated as empty. With no tokens nothing is pushed, so the final Pop
            // throws, the result is 0 and the failure is logged once.
            String rpnString2 = rpnString ?? "";
            try
            {
                // A space after "{" and before "}" makes each closing brace its own token while
                // openers such as "if{" and "els{" stay attached to their keyword: "1 if{2}"
                // becomes the tokens 1, if{, 2 and }.
                rpnString2 = rpnString2.Replace("{", "{ ");
                rpnString2 = rpnString2.Replace("}", " }");
                String[] tokStr = rpnString2.Split(sp, StringSplitOptions.RemoveEmptyEntries);
                // A Stack built from a sequence pushes the items in order and leaves the last one
                // on top; reversing first puts the first token on top, so Pop returns tokens in
                // reading order.
                Array.Reverse(tokStr);
                Stack<String> tks = new Stack<string>(tokStr);
                dblStack = new Stack<double>();
                assiList = new List<RPNAssignment>();
                evalrpn(tks);
                // Only the top value is the result; any values left beneath it are ignored.
                result = dblStack.Pop();
            }
            catch (Exception ex)
            {
                // Deduplicates by input text, so an expression that fails on every call is logged
                // only the first time.
                if (!errStrs.Contains(rpnString))
                {
                    errStrs.Add(rpnString);
                    Definitions.Instance.logIt("RPN parse error " + ex.Message+" <"+rpnString+">");
                }
            }
            return result;
        }
        /// <summary>
        /// Evaluates a fragment on the current numeric stack and assignment list without resetting
        /// them, so it can run in the middle of another evaluation. It pops its own result off the
        /// shared stack, and any exception is swallowed without logging and yields 0.
        /// </summary>
        public double InnerParse(String rpnString)
        {
            double result = 0;
            String rpnString2 = rpnString ?? "";
            try
            {
                rpnString2 = rpnString2.Replace("{", "{ ");
                rpnString2 = rpnString2.Replace("}", " }");
                String[] tokStr = rpnString2.Split(sp, StringSplitOptions.RemoveEmptyEntries);
                Array.Reverse(tokStr);
                Stack<String> tks = new Stack<string>(tokStr);
                evalrpn(tks);
                result = dblStack.Pop();
            }
            catch 
            {
            }
            return result;
        }
        /// <summary>
        /// Runs a script for its side effects and returns the recorded commands and assignments in
        /// the order they were added. Values left over become a final entry named "result": "'on'
        /// 5" ends with value 5 and strValue "on". On failure the input is logged once and the
        /// partly filled list is still returned.
        /// </summary>
        public List<RPNAssignment> ParseScript(String rpnString)
        {
            String rpnString2 = rpnString ?? "";
            try
            {
                rpnString2 = rpnString2.Replace("{", "{ ");
                rpnString2 = rpnString2.Replace("}", " }");
                String[] tokStr = rpnString2.Split(sp, StringSplitOptions.RemoveEmptyEntries);
                Array.Reverse(tokStr);
                Stack<String> tks = new Stack<string>(tokStr);
                dblStack = new Stack<double>();
                // The only place the string stack is created.
                strStack = new Stack<string>();
                assiList = new List<RPNAssignment>();
                evalrpn(tks);
                if (dblStack.Count > 0 || strStack.Count > 0)
                {
                    // Both leftovers share one entry; when only one stack is non-empty, the other
                    // field keeps whatever the RPNAssignment constructor set.
                    RPNAssignment rpnAssRes = new RPNAssignment("result", 0);
                    if (dblStack.Count > 0)
                    {
                        rpnAssRes.value = dblStack.Pop();
                    }
                    if (strStack.Count > 0)
                    {
                        rpnAssRes.strValue = strStack.Pop();
                    }
                    assiList.Add(rpnAssRes);
                }
            }
            catch (Exception ex)
            {
                if (!errStrs.Contains(rpnString))
                {
                    errStrs.Add(rpnString);
                    Definitions.Instance.logIt("RPN parse error " + ex.Message + " <" + rpnString + ">");
                }
            }
            // Returned even after an exception, holding whatever was recorded before it.
            return assiList;
        }
        /// <summary>
        /// Splits a display string at each '%' and builds ConditionalFormatting nodes from the
        /// pieces, then returns the root node's innerRpn. Each plain piece moves the walk on to a
        /// fresh node that is not linked back to the root, so in the plain case the root keeps the
        /// first piece: "abc%{if}%x%{end}" returns "abc".
        /// </summary>
        public String ParseString(String rpnString)
        {
            String resultString = "";
            String rpnString2 = rpnString ?? "";
            // Split on a single char keeps empty pieces, so "%a%" gives "", "a" and "".
            String[] sa = rpnString2.Split('%');
            // Root node handed to ParseGaugeText; its innerRpn is the return value.
            TormeLia.SaitekPanels.XmlConfiguration.ConditionalFormatting cf = new TormeLia.SaitekPanels.XmlConfiguration.ConditionalFormatting();
            condStrStack = new List<TormeLia.SaitekPanels.XmlConfiguration.ConditionalFormatting>();
            condStrStack.Add(cf);
            ParseGaugeText(sa, 0, cf);
            return cf.innerRpn;
        }
        /// <summary>
        /// Walks the pieces with one recursive call per piece, so the recursion depth grows with
        /// the number of '%' characters. result is the node the current piece belongs to. Markers
        /// take the piece just before them (index - 1) as innerRpn, and each plain piece fills
        /// result and then moves on to a new node.
        /// </summary>
        private void ParseGaugeText(String[] rpnArr, int index, TormeLia.SaitekPanels.XmlConfiguration.ConditionalFormatting result)
        {
            if (index >= rpnArr.Length)
            {
                return;
            }
            // {if} creates a node whose innerRpn is the preceding piece and continues in its
            // isTrue branch; the branch's parent link is what {else} and {end} use to reach this
            // node.
            if (rpnArr[index].Equals("{if}"))
            {
                TormeLia.SaitekPanels.XmlConfiguration.ConditionalFormatting newcf=new TormeLia.SaitekPanels.XmlConfiguration.ConditionalFormatting();
                condStrStack.Add(newcf);
                if (index > 0)
                {
                    newcf.innerRpn = rpnArr[index - 1];
                }
                newcf.isTrue = new TormeLia.SaitekPanels.XmlConfiguration.ConditionalFormatting();
                newcf.isTrue.parent = newcf;
                ParseGaugeText(rpnArr, index + 1, newcf.isTrue);
                return;
            }
            else if (rpnArr[index].Equals("{else}"))
            {
                // Inside a branch, {else} stores the preceding piece on the owning {if} node and
                // continues in that node's isFalse branch; the new isFalse node gets no parent
                // link.
                if (result.parent != null)
                {
                    if (index > 0)
                    {
                        result.parent.innerRpn = rpnArr[index - 1];
                    }
                    result.parent.isFalse = new TormeLia.SaitekPanels.XmlConfiguration.ConditionalFormatting();
                    ParseGaugeText(rpnArr, index + 1, result.parent.isFalse);
                }
                else
                {
                    // Outside any branch, {else} hangs an isFalse branch off the current node and
                    // links it back as its parent.
                    result.isFalse = new TormeLia.SaitekPanels.XmlConfiguration.ConditionalFormatting();
                    result.isFalse.parent = result;
                    ParseGaugeText(rpnArr, index + 1, result.isFalse);
                }
                return;
            }
            else if (rpnArr[index].Equals("{end}"))
            {
                // {end} copies the preceding piece onto the parent when there is one, otherwise
                // onto the current node, then continues with a fresh unlinked node.
                if (result.parent != null)
                {
                    if (index > 0)
                    {
                        result.parent.innerRpn = rpnArr[index - 1];
                    }
                }
                else if (index > 0)
                {
                    result.innerRpn = rpnArr[index - 1];
                }
                TormeLia.SaitekPanels.XmlConfiguration.ConditionalFormatting newcf=new TormeLia.SaitekPanels.XmlConfiguration.ConditionalFormatting();
                condStrStack.Add(newcf);
                ParseGaugeText(rpnArr, index + 1, newcf);
                return;
            }
            // Plain piece: stored on the current node, and the next piece starts a new node that
            // is not linked to this one.
            result.innerRpn = rpnArr[index];
            TormeLia.SaitekPanels.XmlConfiguration.ConditionalFormatting next_cf=new TormeLia.SaitekPanels.XmlConfiguration.ConditionalFormatting();
            condStrStack.Add(next_cf);
            ParseGaugeText(rpnArr, index + 1, next_cf);
            return;
        }
        /// <summary>
        /// Each call pops one token, applies it, then calls itself for the rest, so the call depth
        /// grows with the number of tokens. A call returns early at "}", at "quit" or when tokens
        /// run out. if{ relies on that early return to resume after its block.
        /// </summary>
        private void evalrpn(Stack<String> tks)
        {
            if (tks.Count == 0)
            {
                return;
            }
            String tk = tks.Pop();

            // A closing brace ends this chain of calls and returns to the if{ or els{ frame that
            // opened the block. At top level it stops the whole expression and leaves the
            // remaining tokens unread.
            if (tk == "}")
            {
                return;
            }
            // Tokens starting with "(" go to ProcessCommand first, which may consume more tokens
            // until a ")" appears. A recognised command is recorded and evaluation continues.
            // Anything else, including "(>" assignments, falls through to the tests below, but the
            // tokens joined during the search stay consumed.
            if (tk.StartsWith("(") && ProcessCommand(tk, tks))
            {
                evalrpn(tks);
                return;
            }
            double dbl = 0;
            // Commas count as decimal points and parsing uses the invariant culture, so "1,5" and
            // "1.5" both push 1.5, "2e3" pushes 2000, and "-3" is a number rather than the minus
            // operator. Thousands separators are not accepted: "1,000" pushes 1.
            if (double.TryParse(tk.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out dbl))
            {
                dblStack.Push(dbl);
            }
            else
            {
                // operators
                if (tk == "+")
                {
                    AddStack();
                }
                else if (tk == "-")
                {
                    SubStack();
                }
                else if (tk == "/")
                {
                    DivStack();
                }
                else if (tk == "*")
                {
                    MultStack();
                }
                else if (tk == "%")
                {
                    ModuloStack();
                }
                else if (tk == "++")
                {
                    IncStack();
                }
                else if (tk == "--")
                {
                    DecStack();
                }
                else if (tk == "==")
                {
                    EqualStack();
                }
                else if (tk == "!=")
                {
                    NotEqualStack();
                }
                else if (tk == ">=")
                {
                    GTEqualStack();
                }
                else if (tk == "<=")
                {
                    LTEqualStack();
                }
                else if (tk == ">")
                {
                    GreaterStack();
                }
                else if (tk == "<")
                {
                    LesserStack();
                }
                else if (tk == "?")
                {
                    ChooseStack();
                }
                else if (tk == "&")
                {
                    BitAndStack();
                }
                else if (tk == "|")
                {
                    BitOrStack();
                }
                else if (tk == "^")
                {
                    BitXOrStack();
                }
                else if (tk == "~")
                {
                    BitNotStack();
                }
                else if (tk == ">>")
                {
                    ShiftRightStack();
                }
                else if (tk == "<<")
                {
                    ShiftLeftStack();
                }
                else if (tk=="and" || tk=="&&")
                {
                    AndStack();
                }
                else if (tk=="or" || tk=="||")
                {
                    OrStack();
                }
                else if (tk == "not" || tk == "!")
                {
                    NotStack();
                }
                else if (tk=="int" || tk=="flr")
                {
                    FloorStack();
                }
                else if (tk=="rng")
                {
                    RangeStack();
                }
                // functions
                else if (tk == "cos")
                {
                    CosStack();
                }
                else if (tk == "lg")
                {
                    // lg calls LnStack, which takes the base-10 logarithm; ln below calls
                    // LogNatStack for the natural logarithm.
                    LnStack();
                }
                else if (tk == "sin")
                {
                    SinStack();
                }
                else if (tk == "acos")
                {
                    AcosStack();
                }
                else if (tk == "ctg")
                {
                    CotanStack();
                }
                else if (tk == "ln")
                {
                    LogNatStack();
                }
                else if (tk == "sqr")
                {
                    SqrStack();
                }
                else if (tk == "asin")
                {
                    AsinStack();
                }
                else if (tk == "eps")
                {
                    EpsStack();
                }
                else if (tk == "log")
                {
                    LogStack();
                }
                else if (tk == "sqrt")
                {
                    SqrtStack();
                }
                else if (tk == "atg2")
                {
                    Atan2Stack();
                }
                else if (tk == "exp")
                {
                    ExpStack();
                }
                else if (tk == "tg")
                {
                    TangentStack();
                }
                else if (tk == "atg")
                {
                    ArcTangentStack();
                }
                else if (tk == "ceil")
                {
                    CeilStack();
                }
                else if (tk == "pow")
                {
                    PowStack();
                }
                else if (tk == "rnd")
                {
                    RandomStack();
                }
                else if (tk == "div")
                {
                    IntDivStack();
                }
                else if (tk == "max")
                {
                    MaxStack();
                }
                else if (tk == "min")
                {
                    MinStack();
                }
                else if (tk == "near")
                {
                    NearStack();
                }
                else if (tk == "dnor" || tk == "d360" || tk == "rdeg")
                {
                    // All three spellings normalise degrees into [0, 360).
                    DNorStack();
                }
                else if (tk == "ddiff")
                {
                    HeadingDiffStack();
                }
                else if (tk == "rddg")
                {
                    RddgStack();
                }
                else if (tk == "dgrd")
                {
                    DgrdStack();
                }
                else if (tk == "rnor")
                {
                    RnorStack();
                }
                else if (tk.StartsWith("%"))
                {
                    // A lone "%" was already taken as modulo above, so only longer tokens such as
                    // "%1 2 +%" reach here.
                    ToStringStack(tk,tks);
                }
                else if (tk == "lc")
                {
                    LowerCaseStringStack();
                }
                else if (tk == "uc" || tk=="cap")
                {
                    // cap is handled exactly like uc: the whole string is upper-cased.
                    UpperCaseStringStack();
                }
                else if (tk == "chr")
                {
                    ITOAStringStack();
                }
                else if (tk == "ord")
                {
                    ATOIStringStack();
                }
                else if (tk == "scat")
                {
                    ConcatenateStringStack();
                }
                else if (tk == "scmp")
                {
                    CompareStringStack();
                }
                else if (tk == "scmi")
                {
                    CompareIgnoreCaseStringStack();
                }
                else if (tk == "schr")
                {
                    IndexOfCharStringStack();
                }
                else if (tk == "sstr")
                {
                    IndexOfStringStack();
                }
                else if (tk == "ssub")
                {
                    SubStringStack();
                }
                else if (tk == "symb")
                {
                    CharAtStringStack();
                }
                else if (tk == "srep")
                {
                    ReplaceStringStack();
                }
                else if (tk=="lldist")
                {
                    LatLonDistance();
                }
                else if (tk=="llbrg")
                {
                    LatLonBearing();
                }
                else if (tk=="quit")
                {
                    // quit drops every remaining token and returns without the trailing recursive
                    // call, so evaluation ends even inside an if{ block.
                    while (tks.Count>0)
                    {
                        tks.Pop();
                    }
                    return;
                }
                else if (tk=="case")
                {
                    CaseStack();
                }
                else if (tk == "nonlin")
                {
                    NonlinearityStack();
                }
                else if (tk == "dec2b16")
                {
                    Dec2BcdStack();
                }
                // stack ops
                else if (tk == "pi")
                {
                    dblStack.Push(System.Math.PI);
                }
                else if (tk == "/+/" || tk=="abs")
                {
                    PositiveStack();
                }
                else if (tk == "/-/" || tk=="neg")
                {
                    NegateStack();
                }

                else if (tk == "c")
                {
                    ClearStack();
                }
                else if (tk == "d")
                {
                    DuplicateStack();
                }
                else if (tk == "p")
                {
                    PopAndDiscard();
                }
                else if (tk == "r")
                {
                    ReverseStack();
                }
                else if (tk.StartsWith("'"))
                {
                    // Quoted text: the opening quote token and any following tokens up to the
                    // closing quote become one string on the string stack.
                    SaveStringVar(tk, tks);
                }
                else if (tk.StartsWith("g") && tk.Length>=2)
                {
                    // The prefix tests run after every exact operator, so any otherwise unmatched
                    // token starting with g, such as "gend", jumps forward to the label ":end".
                    // "sp" is tested before "s" so that "sp3" pops into register 3.
                    GotoLabel(tk, tks);
                }
                else if (tk.StartsWith("sp") && tk.Length >= 3)
                {
                    StoreAnPopRegister(tk);
                }
                else if (tk.StartsWith("s") && tk.Length>=2)
                {
                    // s followed by a register number. Any other s-word not matched above also
                    // reaches here and throws because its suffix is not a number.
                    StoreRegister(tk);
                }
                else if (tk.StartsWith("l") && tk.Length>=2)
                {
                    // l followed by a register number; lc, lg, ln, log, lldist and llbrg are
                    // matched earlier.
                    LoadRegister(tk);
                }
                else if (tk.StartsWith("(>"))
                {
                    // Reached only when ProcessCommand did not recognise the text, since every "("
                    // token is offered to it first.
                    VarAssign(tk);
                }
                else if (tk.StartsWith("0x"))
                {
                    // Hex literals are handled here because double.TryParse above rejects the 'x'.
                    HexStack(tk);
                }
                else if (tk.StartsWith("O"))
                {
                    // A capital O prefix marks an octal literal: "O17" pushes 15, and an invalid
                    // digit such as in "O8" pushes 0.
                    OctalStack(tk);
                }
                else if (tk=="rndsel{")
                {
                    // rndsel{ collects parenthesised commands up to the closing brace and ignores
                    // every other token. One of them is picked at random and recorded, not
                    // executed.
                    List<String> choices = new List<string>();
                    // get tokens before randomly selecting 1
                    while (tks.Count>0)
                    {
                        String s1 = tks.Pop();
                        // A choice that spans several tokens is rejoined with single spaces until
                        // its ")" appears.
                        if (s1.StartsWith("("))
                        {
                            int cpi = s1.IndexOf(")");
                            while (cpi < 0 && tks.Count > 0)
                            {
                                s1 = s1+" "+tks.Pop();
                                cpi = s1.IndexOf(")");
                            }
                            choices.Add(s1);
                        }
                        // The "}" ending the collection is consumed here, so no block handler sees
                        // it.
                        if (s1.Equals("}"))
                        {
                            break;
                        }
                    }
                    if (choices.Count>0)
                    {
                        String s = choices[rand.Next(choices.Count)];
                        // A chosen (> assignment is recorded with value 1; other choices are
                        // recorded as plain command text.
                        if (s.StartsWith("(>"))
                        {
                            assiList.Add(new RPNAssignment(s,1));
                        }
                        else
                        {
                            assiList.Add(new RPNAssignment(s));
                        }
                    }
                }
                // conditionals
                else if (tk == "if{")
                {
                    // Pops the condition. Any non-zero value, including negatives and NaN, runs
                    // the block that follows.
                    if (dblStack.Pop() != 0)
                    {
                        // Runs the block. The recursion stops at its "}" and returns here, and the
                        // trailing evalrpn then continues after the block, where an els{ handler
                        // skips any else block.
                        evalrpn(tks);
                    }
                    else
                    {
                        // False branch: the first token of the block is popped before counting
                        // starts. Tokens are then skipped while counting levels: any token
                        // containing "{" opens one and each "}" closes one, so a nested block is
                        // skipped whole.
                        String s = tks.Pop();
                        int balance=1;
                        while (tks.Count > 0)
                        {
                            s = tks.Pop();
                            if (s.Contains("{"))
                            {
                                balance++;
                            }
                            if (s.Equals("}"))
                            {
                                balance--;
                                if (balance==0)
                                {
                                    break;
                                }
                            }
                        }
                        // After the skipped block, an els{ runs its block; any other token is
                        // pushed back for the normal flow.
                        if (tks.Count>0)
                        {
                            s = tks.Pop();
                            if (s.Equals("els{"))
                            {
                                evalrpn(tks);
                            }
                            else
                            {
                                tks.Push(s);
                            }
                        }
                        else
                        {
                            // With no token left, a "0" token is fed back so the trailing evalrpn
                            // pushes 0 and the caller still has a value to pop: "0 if{ 5 }"
                            // returns 0, while "1 if{ 5 }" returns 5.
                            tks.Push("0");
                        }
                    }
                }
                else if (tk == "els{")
                {
                    // ignore tokens until 'balance' is 0
                    tks.Pop();
                    // This handler is reached only after a true if{ block has run, so the else
                    // block is skipped. One token was popped unconditionally above, then tokens
                    // are discarded until the levels balance.
                    int balance = 1;
                    while (tks.Count > 0)
                    {
                        String s = tks.Pop();
                        if (s.Contains("{"))
                        {
                            balance++;
                        }
                        if (s.Equals("}"))
                        {
                            balance--;
                            if (balance == 0)
                            {
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // invalid operator
                    if (!errorOps.Contains(tk))
                    {
                        // An unknown token pushes nothing and evaluation continues with the next
                        // token; it is logged once per parser until ResetErrors.
                        errorOps.Add(tk);
                        Definitions.Instance.logIt("unknown RPN op: " + tk);
                    }
                }
            }

            // continue evaluating the rest of tokens
            evalrpn(tks);
        }

        /// <summary>
        /// Handles a token starting with "%". It joins following tokens with single spaces until
        /// the closing "%" is present, possibly pulling in a "!format!" suffix, formats the text
        /// with EvalDisplayString and pushes the result on the string stack. Example: the tokens
        /// "%2", "3" and "*%!02d!" form "%2 3 *%!02d!", which yields "06".
        /// </summary>
        private void ToStringStack(String tk, Stack<String> tks)
        {
            String s1 = tk;
            int cpi = s1.IndexOf("%",1);
            while (cpi < 0 && tks.Count > 0)
            {
                s1 = s1 + " " + tks.Pop();
                cpi = s1.IndexOf("%",1);
            }

            // A '!' after the first character is treated as the start of a format, and more tokens
            // may be appended to reach its closing '!'.
            cpi = s1.IndexOf("!");
            if (cpi>0)
            {
                cpi = s1.IndexOf("!", cpi + 1);
                while (cpi < 0 && tks.Count > 0)
                {
                    s1 = s1 + " " + tks.Pop();
                    cpi = s1.IndexOf("!", 1);
                }
            }
             String resultStr = EvalDisplayString(s1);
            strStack.Push(resultStr);
       }
        /// <summary>
        /// Needs three strings: the top is the replacement, the one beneath it the text to find,
        /// and the one below that the text to search. Pushing 'abcabc', 'b' and 'x' gives "axcaxc".
        /// With fewer than three strings nothing changes.
        /// </summary>
        private void ReplaceStringStack()
        {
            if (strStack.Count>2)
            {
                String repStr = strStack.Pop();
                String findStr = strStack.Pop();
                String baseStr = strStack.Pop();
                strStack.Push(baseStr.Replace(findStr,repStr));
            }
        }
        /// <summary>
        /// Pops a string and an index, rounded to the nearest integer, and pushes the one-character
        /// string at that position, or "" past the end. The two come from separate stacks, so their
        /// push order does not matter: 'abc' with 1 gives "b".
        /// </summary>
        private void CharAtStringStack()
        {
            if (strStack.Count>0 && dblStack.Count>0)
            {
                String rhsStr = strStack.Pop();
                int lhsInt = System.Convert.ToInt32(dblStack.Pop());
                if (lhsInt<rhsStr.Length)
                {
                    strStack.Push(""+rhsStr[lhsInt]);
                }
                else
                {
                    strStack.Push("");
                }
            }
        }

        /// <summary>
        /// Searches the top string for the string beneath it and pushes the text after the first
        /// match, or "" when there is none. Pushing '=' then 'key=val' gives "val"; an empty search
        /// string matches at 0 and returns the whole text.
        /// </summary>
        private void SubStringStack()
        {
            if (strStack.Count>1)
            {
                String rhsStr = strStack.Pop();
                String lhsStr = strStack.Pop();
                int position = rhsStr.IndexOf(lhsStr);
                if (position>=0)
                {
                    strStack.Push(rhsStr.Substring(position+lhsStr.Length));
                }
                else
                {
                    strStack.Push("");
                }
            }
        }

        /// <summary>
        /// Pushes the position of the lower string inside the top string, or -1 when it is absent:
        /// pushing 'b' then 'abc' gives 1.
        /// </summary>
        private void IndexOfStringStack()
        {
            if (strStack.Count>1)
            {
                String rhsStr = strStack.Pop();
                String lhsStr = strStack.Pop();
                int position = rhsStr.IndexOf(lhsStr);
                dblStack.Push(position);
            }
        }

        /// <summary>
        /// Same as sstr: the value searched for is a whole string, not limited to one character.
        /// </summary>
        private void IndexOfCharStringStack()
        {
            if (strStack.Count>1)
            {
                String rhsStr = strStack.Pop();
                String lhsStr = strStack.Pop();
                int position = rhsStr.IndexOf(lhsStr);
                dblStack.Push(position);
            }
        }

        /// <summary>
        /// Compares the top two strings, ignoring case with ordinal rules, and pushes 1 when they
        /// are equal, otherwise 0. The result goes on the numeric stack.
        /// </summary>
        private void CompareIgnoreCaseStringStack()
        {
            if (strStack.Count>1)
            {
                String str2 = strStack.Pop();
                String str1= strStack.Pop();
                dblStack.Push((str1.Equals(str2,StringComparison.OrdinalIgnoreCase)?1:0));
            }

        }

        /// <summary>
        /// Case-sensitive ordinal equality, pushing 1 or 0 on the numeric stack.
        /// </summary>
        private void CompareStringStack()
        {
            if (strStack.Count>1)
            {
                String str2 = strStack.Pop();
                String str1= strStack.Pop();
                dblStack.Push((str1.Equals(str2)?1:0));
            }
        }

        /// <summary>
        /// Joins the top two strings in push order: 'ab' then 'cd' gives "abcd". With fewer than
        /// two strings nothing changes.
        /// </summary>
        private void ConcatenateStringStack()
        {
            if (strStack.Count>1)
            {
                String str2 = strStack.Pop();
                String str1= strStack.Pop();
                strStack.Push(str1+str2);
            }
        }

        /// <summary>
        /// Pushes the ASCII code of the first character. Encoding.ASCII turns characters outside
        /// ASCII into '?', so they give 63; an empty string gives 0.
        /// </summary>
        private void ATOIStringStack()
        {
            if (strStack.Count>0)
            {
                String s =  strStack.Pop();
                if (s.Length>0)
                {
                    dblStack.Push(System.Text.Encoding.ASCII.GetBytes(s)[0]);
                }
                else
                {
                    dblStack.Push(0);
                }
            }
        }

        /// <summary>
        /// Rounds the number to an integer and pushes the character with that code, so 65 gives
        /// "A". Zero and negative values push an empty string.
        /// </summary>
        private void ITOAStringStack()
        {
            if (dblStack.Count>0)
            {
                int iVal = System.Convert.ToInt32(dblStack.Pop());
                if (iVal>0)
                {
                    strStack.Push(System.Convert.ToChar(iVal).ToString());
                }
                else
                {
                    strStack.Push("");
                }
            }
        }

        /// <summary>
        /// Upper-cases using the current culture's rules.
        /// </summary>
        private void UpperCaseStringStack()
        {
            if (strStack.Count>0)
            {
                String s = strStack.Pop();
                strStack.Push(s.ToUpper());
            }
        }

        private void LowerCaseStringStack()
        {
            if (strStack.Count>0)
            {
                String s = strStack.Pop();
                strStack.Push(s.ToLower());
            }
        }

        /// <summary>
        /// Brings an angle in radians into [0, 2π) by adding or subtracting 2π one step at a time,
        /// so the number of loop passes grows with the size of the input. -π/2 becomes 3π/2.
        /// </summary>
        private void RnorStack()
        {
            double num = dblStack.Pop();
            while(num<0)
            {
                num=num+twoPi;
            }
            while (num>=twoPi)
            {
                num=num-twoPi;
            }
            dblStack.Push(num);
        }

        /// <summary>
        /// Degrees to radians: 180 gives π.
        /// </summary>
        private void DgrdStack()
        {
            double num = dblStack.Pop();
            dblStack.Push(num*degToRadFactor);
        }

        /// <summary>
        /// Radians to degrees: π gives 180.
        /// </summary>
        private void RddgStack()
        {
            double num = dblStack.Pop();
            dblStack.Push(num*radToDegFactor);
        }

        /// <summary>
        /// The top value is passed first: with a then b pushed, GeoCalc.GetAngleBetween receives
        /// (b, a).
        /// </summary>
        private void HeadingDiffStack()
        {
            double num2 = dblStack.Pop();
            double num1 = dblStack.Pop();
            dblStack.Push(GeoCalc.GetAngleBetween(num2, num1));
        }

        /// <summary>
        /// Normalises degrees into [0, 360) by repeatedly adding or subtracting 360: -90 gives 270,
        /// 725 gives 5 and 360 gives 0.
        /// </summary>
        private void DNorStack()
        {
            double num = dblStack.Pop();
            while(num<0)
            {
                num=num+360;
            }
            while (num>=360)
            {
                num=num-360;
            }
            dblStack.Push(num);
        }


        /// <summary>
        /// Math.Round without a mode rounds halves to the nearest even number: 2.5 gives 2 and 3.5
        /// gives 4.
        /// </summary>
        private void NearStack()
        {
            double num = dblStack.Pop();
            dblStack.Push(System.Math.Round(num));
        }

        /// <summary>
        /// arctangent
        /// </summary>
        private void ArcTangentStack()
        {
            double num = dblStack.Pop();
            // The result is in radians, between -π/2 and π/2.
            dblStack.Push(System.Math.Atan(num));
        }

        /// <summary>
        /// tangent
        /// </summary>
        private void TangentStack()
        {
            double num = dblStack.Pop();
            // The argument is in radians; convert degrees with dgrd first.
            dblStack.Push(System.Math.Tan(num));
        }

        /// <summary>
        /// exp
        /// </summary>
        private void ExpStack()
        {
            double num = dblStack.Pop();
            dblStack.Push(System.Math.Exp(num));
        }

        /// <summary>
        /// atan2
        /// </summary>
        private void Atan2Stack()
        {
            double num2 = dblStack.Pop();
            double num1 = dblStack.Pop();
            // The top value is y and the one beneath it x, so "x y atg2" computes Atan2(y, x): "0
            // 1 atg2" gives π/2.
            dblStack.Push(System.Math.Atan2(num2,num1));
        }

        /// <summary>
        /// sqrt
        /// </summary>
        private void SqrtStack()
        {
            double num = dblStack.Pop();
            dblStack.Push(System.Math.Sqrt(num));
        }

        /// <summary>
        /// log lhs base rhs
        /// </summary>
        private void LogStack()
        {
            double num2 = dblStack.Pop();
            double num1 = dblStack.Pop();
            // Pushing 8 then 2 gives the base-2 logarithm of 8, which is 3.
            dblStack.Push(System.Math.Log(num1,num2));
        }

        /// <summary>
        /// return the smallest difference between a value and the next value that can be represented as a double
        /// </summary>
        private void EpsStack()
        {
            double num = dblStack.Pop();
            // Adding 1 to the bit pattern gives the next double away from zero. So 1.0 gives 2^-52
            // (about 2.22e-16), -1.0 gives about -2.22e-16, and 0 gives the smallest subnormal,
            // about 4.94e-324.
            double ans = (BitConverter.Int64BitsToDouble(BitConverter.DoubleToInt64Bits(num) + 1) - num);
            dblStack.Push(ans);
        }

        /// <summary>
        /// arc sin
        /// </summary>
        private void AsinStack()
        {
            double num = dblStack.Pop();
            // Inputs outside [-1, 1] give NaN.
            dblStack.Push(System.Math.Asin(num));
        }

        private void SqrStack()
        {
            double num = dblStack.Pop();
            // sqr squares its input, so 3 gives 9; the square root is sqrt.
            dblStack.Push(num*num);
        }

        /// <summary>
        /// Natural log
        /// </summary>
        private void LogNatStack()
        {
            double num = dblStack.Pop();
            // 0 gives negative infinity and negative inputs give NaN.
            dblStack.Push(System.Math.Log(num));
        }
        private void AcosStack()
        {
            double num = dblStack.Pop();
            dblStack.Push(System.Math.Acos(num));
        }
        private void CotanStack()
        {
            double num = dblStack.Pop();
            // Computed as 1 / tan, so at 0 the division gives positive infinity rather than an
            // error.
            dblStack.Push(1 / System.Math.Tan(num));
        }
        private void CosStack()
        {
            // The argument is in radians: "pi cos" gives -1.
            double num = dblStack.Pop();
            dblStack.Push(System.Math.Cos(num));
        }
        private void SinStack()
        {
            // Also radians: "90 dgrd sin" gives 1.
            double num = dblStack.Pop();
            dblStack.Push(System.Math.Sin(num));
        }
        private void LnStack()
        {
            double num = dblStack.Pop();
            // Takes the base-10 logarithm: 1000 gives 3.
            dblStack.Push(System.Math.Log10(num));
        }
        private void RangeStack()
        {
            double num3 = dblStack.Pop();
            double num2 = dblStack.Pop();
            double num1 = dblStack.Pop();
            // The tested value is popped first, then the upper and lower bound, so "0 10 5 rng"
            // pushes 1. Both bounds are exclusive, so "0 10 10 rng" pushes 0.
            bool result = num1 < num3 && num3 < num2;
            dblStack.Push(Convert.ToDouble(result));
        }
        /// <summary>
        /// >>
        /// </summary>
        private void ShiftRightStack()
        {
            long num2 = System.Convert.ToInt64(dblStack.Pop());
            int num1 = System.Convert.ToInt32(dblStack.Pop());
            // The top value is the number being shifted and the one beneath it the shift count, so
            // "2 8 >>" gives 8 >> 2 = 2. Convert rounds halves to even, and C# uses only the low
            // six bits of a shift count for long.
            dblStack.Push(System.Convert.ToDouble(num2>>num1));
        }
        /// <summary>
        /// <<
        /// </summary>
        private void ShiftLeftStack()
        {
            long num2 = System.Convert.ToInt64(dblStack.Pop());
            int num1 = System.Convert.ToInt32(dblStack.Pop());
            // Same operand order as >>: "2 8 <<" gives 32.
            dblStack.Push(System.Convert.ToDouble(num2<<num1));
        }
        /// <summary>
        /// &
        /// </summary>
        private void BitAndStack()
        {
            // Operands are rounded to 64-bit integers with halves to even, so 2.5 becomes 2 and
            // 3.5 becomes 4 before the AND; the same applies to | and ^.
            long num2 = System.Convert.ToInt64(dblStack.Pop());
            long num1 = System.Convert.ToInt64(dblStack.Pop());
            dblStack.Push(System.Convert.ToDouble(num2&num1));
        }
        /// <summary>
        /// |
        /// </summary>
        private void BitOrStack()
        {
            long num2 = System.Convert.ToInt64(dblStack.Pop());
            long num1 = System.Convert.ToInt64(dblStack.Pop());
            dblStack.Push(System.Convert.ToDouble(num2|num1));
        }
        /// <summary>
        /// ^ BITWise XOR
        /// </summary>
        private void BitXOrStack()
        {
            long num2 = System.Convert.ToInt64(dblStack.Pop());
            long num1 = System.Convert.ToInt64(dblStack.Pop());
            dblStack.Push(System.Convert.ToDouble(num2^num1));
        }
        /// <summary>
        /// ~ BITWise NOT
        /// </summary>
        private void BitNotStack()
        {
            long num = System.Convert.ToInt64(dblStack.Pop());
            // Two's complement NOT: 0 gives -1 and 5 gives -6.
            dblStack.Push(System.Convert.ToDouble(~num));
        }

        /// <summary>
        /// ++ 
        /// </summary>
        private void IncStack()
        {
            double num1 = dblStack.Pop();
            // ++ and -- change the top value by exactly 1, including non-integers: 2.5 ++ gives
            // 3.5.
            num1++;
            dblStack.Push(num1);
        }

        /// <summary>
        /// -- 
        /// </summary>
        private void DecStack()
        {
            double num1 = dblStack.Pop();
            num1--;
            dblStack.Push(num1);
        }

        /// <summary>
        /// == 
        /// </summary>
        private void EqualStack()
        {
            double num2 = dblStack.Pop();
            double num1 = dblStack.Pop();
            // Exact double equality, so "0.1 0.2 + 0.3 ==" gives 0 because the sum is
            // 0.30000000000000004.
            dblStack.Push(Convert.ToDouble(num2 == num1));
        }

        /// <summary>
        /// != 
        /// </summary>
        private void NotEqualStack()
        {
            double num2 = dblStack.Pop();
            double num1 = dblStack.Pop();
            // NaN compared with anything gives 1 here, since NaN == NaN is false.
            dblStack.Push(Convert.ToDouble(!(num2 == num1)));
        }
        /// <summary>
        /// >= 
        /// </summary>
        private void GTEqualStack()
        {
            double num2 = dblStack.Pop();
            double num1 = dblStack.Pop();
            // Operands keep push order: "5 3 >=" gives 1; the same holds for <=, > and <.
            dblStack.Push(Convert.ToDouble(num1>=num2));
        }
        /// <summary>
        /// <= 
        /// </summary>
        private void LTEqualStack()
        {
            double num2 = dblStack.Pop();
            double num1 = dblStack.Pop();
            dblStack.Push(Convert.ToDouble(num1<=num2));
        }

        /// <summary>
        /// > 
        /// </summary>
        private void GreaterStack()
        {
            double num2 = dblStack.Pop();
            double num1 = dblStack.Pop();
            dblStack.Push(Convert.ToDouble(num1>num2));
        }

        /// <summary>
        /// < 
        /// </summary>
        private void LesserStack()
        {
            double num2 = dblStack.Pop();
            double num1 = dblStack.Pop();
            dblStack.Push(Convert.ToDouble(num1<num2));
        }

        /// <summary>
        /// "/-/"
        /// </summary>
        private void NegateStack()
        {
            // Both neg and /-/ reach here: "3 neg" gives -3.
            double num = dblStack.Pop() * -1;
            dblStack.Push(num);
        }

        /// <summary>
        /// g
        /// </summary>
        private void GotoLabel(String labelName, Stack<String> tks)
        {
            // only forward relative gotos are supported for simplicity
            String label = ":"+labelName.Substring(1);
            // skip tokens up to the label
            while(tks.Count>0)
            {
                // Discards tokens until one equals ":" plus the text after the g, so "g1" jumps
                // past ":1". The label token itself is consumed, and with no matching label every
                // remaining token is dropped.
                String s = tks.Pop();
                if (s.Equals(label))
                {
                    break;
                }
            }
        }


        /// <summary>
        /// s
        /// </summary>
        private void StoreRegister(String regName)
        {
            // store peek
            int iregister = Int32.Parse(regName.Substring(1));
            // Stores the top value without removing it, so "5 s3" leaves 5 both on the stack and
            // in register 3. Register numbers outside 0 to 49, or a suffix that is not a number,
            // throw.
            registers[iregister] = dblStack.Peek();
        }

        /// <summary>
        /// sp
        /// </summary>
        private void StoreAnPopRegister(String regName)
        {
            // store and pop
            int iregister = Int32.Parse(regName.Substring(2));
            // Stores and removes the top value, so "5 sp3" leaves the stack one item shorter.
            registers[iregister] = dblStack.Pop();
        }

        /// <summary>
        /// l
        /// </summary>
        private void LoadRegister(String regName)
        {
            // Registers start at 0 and keep their values across Parse calls on the same instance.
            int iregister = Int32.Parse(regName.Substring(1));
            double dbl = registers[iregister];
            dblStack.Push(dbl);
        }

        /// <summary>
        /// Records an assignment for a "(&gt;" token according to the kind named in it; the three
        /// tests are case-sensitive substring matches tried in this order. Missing operands default
        /// to 0 or "" instead of throwing. An unrecognised name is added to errorOps without being
        /// logged and without popping anything.
        /// </summary>
        private void VarAssign(String varName)
        {
            if (varName.Contains("assiStrvar"))
            {
                String s = "";
                if (strStack.Count > 0)
                {
                    s = strStack.Pop();
                }
                assiList.Add(new RPNAssignment(varName, s));
            }
            else if (varName.Contains("assiDualvar"))
            {
                double d1=0;
                if (dblStack.Count>0)
                {
                    d1 = dblStack.Pop();
                }
                double d2=0;
                if (dblStack.Count>0)
                {
                    d2 = dblStack.Pop();
                }
                // d1 is the top value, so the pair is passed in push order: pushing 1 then 2
                // records 1 and then 2.
                assiList.Add(new RPNAssignment(varName,d2,d1));
            }
            else if (varName.Contains("assivar"))
            {
                double d = 0;
                if (dblStack.Count > 0)
                {
                    d = dblStack.Pop();
                }
                assiList.Add(new RPNAssignment(varName, d));
            }
            else if (!errorOps.Contains(varName))
            {
                errorOps.Add(varName);
            }
        }
        /// <summary>
        /// abs
        /// </summary>
        private void PositiveStack()
        {
            // Both abs and /+/ reach here.
            double num = dblStack.Pop();
            if (num < 0)
            {
                num = num * -1;
            }
            dblStack.Push(num);
        }

        /// <summary>
        /// "+"
        /// </summary>
        private void AddStack()
        {
            // With a single value on the stack the missing left operand is 0, so "5 +" gives 5.
            double num2 = dblStack.Pop();
            double num1 = 0;
            if (dblStack.Count>0)
            {
                num1 = dblStack.Pop();
            }
            dblStack.Push(num1 + num2);
        }

        /// <summary>
        /// "-"
        /// </summary>
        private void SubStack()
        {
            // With a single value the left operand is 0, so "5 -" gives -5; with two, push order
            // holds, so "7 2 -" gives 5.
            double num2 = dblStack.Pop();
            double num1 = 0;
            if (dblStack.Count>0)
            {
                num1 = dblStack.Pop();
            }
            dblStack.Push(num1 - num2);
        }

        /// <summary>
        /// "*"
        /// </summary>
        private void MultStack()
        {
            double num2 = dblStack.Pop();
            double num1 = dblStack.Pop();
            dblStack.Push(num1 * num2);
        }

        /// <summary>
        /// "/"
        /// </summary>
        private void DivStack()
        {
            double num2 = dblStack.Pop();
            double num1 = dblStack.Pop();
            // A zero divisor pushes 0 instead of infinity or NaN: "1 0 /" gives 0.
            if (num2!=0.0)
            {
                dblStack.Push(num1 / num2);
            }
            else
            {
                dblStack.Push(0.0);
            }
        }

        /// <summary>
        /// "div"
        /// </summary>
        private void IntDivStack()
        {
            // Both operands are rounded to 32-bit integers with halves to even, then integer
            // division truncates toward zero. "7 2 div" gives 3, "-7 2 div" gives -3 and "7.5 2
            // div" gives 4 because 7.5 rounds to 8. A divisor that rounds to 0, such as 0.4,
            // pushes 0.
            int num2 = Convert.ToInt32(dblStack.Pop());
            int num1 = Convert.ToInt32(dblStack.Pop());
            if (num2!=0)
            {
                dblStack.Push(Convert.ToDouble(num1/num2));
            }
            else
            {
                dblStack.Push(0.0);
            }
        }

        /// <summary>
        /// "floor"
        /// </summary>
        private void FloorStack()
        {
            // int and flr both floor toward negative infinity: -2.5 gives -3.
            double num = dblStack.Pop();
            dblStack.Push(System.Math.Floor(num));
        }


        /// <summary>
        /// ceiling
        /// </summary>
        private void CeilStack()
        {
            double num = dblStack.Pop();
            dblStack.Push(System.Math.Ceiling(num));
        }

        /// <summary>
        /// pow - raise the value of lhs to power rhs 
        /// </summary>
        private void PowStack()
        {
            double num2 = dblStack.Pop();
            double num1 = dblStack.Pop();
            // "2 10 pow" gives 1024.
            dblStack.Push(System.Math.Pow(num1,num2));
        }

        /// <summary>
        /// rnd
        /// </summary>
        private void RandomStack()
        {
            // Pushes a random integer from 0 up to but not including the rounded input; 0 pushes
            // 0, a negative bound throws, and an empty stack does nothing.
            if (dblStack.Count > 0)
            {
                int num = Convert.ToInt32(dblStack.Pop());
                dblStack.Push(rand.Next(num));
            }
        }


        private void LatLonDistance()
        {
            // Expects lat1, lon1, lat2 and lon2 pushed in that order; with fewer than four values
            // the stack is left alone. The value from GeoCalc.distanceFeet is divided by
            // Definitions.NmInFeet before being pushed.
            if (dblStack.Count>=4)
            {
                double lon2=dblStack.Pop();
                double lat2=dblStack.Pop();
                double lon1=dblStack.Pop();
                double lat1=dblStack.Pop();
                dblStack.Push(GeoCalc.distanceFeet(lat1, lon1, lat2, lon2)/Definitions.NmInFeet);
            }
        }
        private void LatLonBearing()
        {
            // Same argument order and four-value check as lldist; the value from
            // GeoCalc.degreeBearing is pushed as is.
            if (dblStack.Count>=4)
            {
                double lon2=dblStack.Pop();
                double lat2=dblStack.Pop();
                double lon1=dblStack.Pop();
                double lat1=dblStack.Pop();
                dblStack.Push(GeoCalc.degreeBearing(lat1, lon1, lat2, lon2));
            }
        }


        /// <summary>
        /// % is a unary operator to truncate or modulo
        /// </summary>
        private void ModuloStack()
        {
            // The choice depends on the whole stack depth, not on how many values the expression
            // meant to supply. "3.7 %" on an otherwise empty stack gives 3, while "7 3 %" gives 1
            // and "-7 3 %" gives -1, because the sign follows the dividend.
            if (dblStack.Count==1) // truncate
            {
                double num = dblStack.Pop();
                dblStack.Push(Math.Truncate(num));
            }
            else
            {
                double num2 = dblStack.Pop();
                double num1 = dblStack.Pop();
                dblStack.Push(num1%num2);
            }
        }


        /// <summary>
        /// 'max'
        /// </summary>
        private void MaxStack()
        {
            // With one value on the stack it is returned unchanged; otherwise the larger is kept,
            // and on a tie or NaN the top value wins.
            double num2 = dblStack.Pop();
            if (dblStack.Count>0)
            {
                double num1 = dblStack.Pop();
                if (num1>num2)
                {
                    dblStack.Push(num1);
                    return;
                }
            }
            dblStack.Push(num2);
        }


        /// <summary>
        /// 'min'
        /// </summary>
        private void MinStack()
        {
            // Mirror of max: one value passes through, and on a tie or NaN the top value wins.
            double num2 = dblStack.Pop();
            if (dblStack.Count>0)
            {
                double num1 = dblStack.Pop();
                if (num1<num2)
                {
                    dblStack.Push(num1);
                    return;
                }
            }
            dblStack.Push(num2);
        }







        #region Stack Operations

        /// <summary>
        /// 'c'
        /// </summary>
        private void ClearStack()
        {
            // Clears only the numeric stack; strings and registers are kept.
            dblStack.Clear();
        }

        /// <summary>
        /// 'd'
        /// </summary>
        private void DuplicateStack()
        {
            // Throws on an empty stack, like the other operators that pop without checking.
            double num = dblStack.Peek();
            dblStack.Push(num);
        }

        /// <summary>
        /// 'p'
        /// </summary>
        private void PopAndDiscard()
        {
            // Discards the top value; an empty stack throws.
            dblStack.Pop();
        }

        private void HexStack(String tk)
        {
            try
            {
                // Reads up to eight hex digits as a signed 32-bit value, so "0xFFFFFFFF" gives -1.
                // Bad digits or too many digits push 0.
                Int32 n=Convert.ToInt32(tk.Substring(2),16);
                dblStack.Push(System.Convert.ToDouble(n));
            }
            catch
            {
                dblStack.Push(0);                
            }
        }
        private void OctalStack(String tk)
        {
            try
            {
                Int32 n=Convert.ToInt32(tk.Substring(1),8);
                dblStack.Push(System.Convert.ToDouble(n));
            }
            catch
            {
                dblStack.Push(0);                
            }
        }
        /// <summary>
        /// 'r' Reverse top 2 stack items
        /// </summary>
        private void ReverseStack()
        {
            // Swaps the top two values: "1 2 r -" gives 2 - 1 = 1.
            double num2 = dblStack.Pop();
            double num1 = dblStack.Pop();
            dblStack.Push(num2);
            dblStack.Push(num1);
        }

        private void AndStack()
        {
            double num2 = dblStack.Pop();
            double num1 = dblStack.Pop();
            // Only positive values count as true: "-1 1 and" gives 0.
            dblStack.Push((num2>0 && num1>0)?1:0);
        }

        private void OrStack()
        {
            double num2 = dblStack.Pop();
            double num1 = dblStack.Pop();
            // Positive values count as true: "-1 0 or" gives 0 and "-1 2 or" gives 1.
            dblStack.Push((num2>0 || num1>0)?1:0);
        }

        private void NotStack()
        {
            // Zero and negative values give 1, positive values give 0.
            double num2 = dblStack.Pop();
            dblStack.Push((num2>0)?0:1);
        }

        /// <summary>
        /// Pops the selector, then the number of choices, then that many values; the value pushed
        /// last is choice 0. "10 20 30 3 0 case" gives 30 and "10 20 30 3 2 case" gives 10. Choices
        /// are rounded to integers and the selector is truncated. An out-of-range selector, or a
        /// count of zero or less, pushes 0.
        /// </summary>
        private void CaseStack()
        {
            double selector =dblStack.Pop();
            int numChoices = Convert.ToInt32(dblStack.Pop());
            if (numChoices> 0)
            {
                double[] choices = new double[numChoices];
                // choice list was pushed on stack in order -
                // pop them off put them in an array in reverse order
                for (int i=0;i < numChoices && dblStack.Count>0; i++)
                {
                    // If there are fewer values than the count, the remaining choices stay 0.
                    choices[i] = Convert.ToInt32(dblStack.Pop());
                }
                int selectIndex = Convert.ToInt32(Math.Truncate(selector));
                if (selectIndex >= 0 && selectIndex < numChoices)
                {
                    dblStack.Push(choices[selectIndex]);
                    return;
                }
            }
            dblStack.Push(0);
        }

        /// <summary>
        /// Pops the selector, the count and that many thresholds, puts the thresholds back in push
        /// order, and pushes the index of the first one the selector does not exceed, or the count
        /// when it exceeds them all. "10 20 30 3 25 nonlin" gives 2; a selector of 5 gives 0 and 35
        /// gives 3.
        /// </summary>
        private void NonlinearityStack()
        {
            double selector =dblStack.Pop();
            int numChoices = Convert.ToInt32(dblStack.Pop());
            if (numChoices> 0)
            {
                double[] choices = new double[numChoices];
                // choice list was pushed on stack in order -
                // pop them off put them in an array in reverse order
                for (int i=0;i < numChoices && dblStack.Count>0; i++)
                {
                    choices[i] = dblStack.Pop();
                }
                // Unfilled slots, present when there are fewer values than the count, hold 0 and
                // move to the front here.
                Array.Reverse(choices);
                for (int i=0;i < numChoices; i++)
                {
                    if (selector <= choices[i])
                    {
                        dblStack.Push(i);
                        return;
                    }
                }
                dblStack.Push(numChoices);
                return;
            }
            dblStack.Push(0);
        }

        /// <summary>
        /// ?
        /// </summary>
        private void ChooseStack()
        {
            // Expects a, b and a condition pushed in that order. A condition of exactly 1 picks a
            // and exactly 0 picks b, so "10 20 1 ?" gives 10. Any other condition pushes 0, and
            // with fewer than three values 0 is pushed without popping anything.
            if (dblStack.Count>=3)
            {
                double ans3 = dblStack.Pop();
                double ans2 = dblStack.Pop();
                double ans1 = dblStack.Pop();
                if (ans3 == 1)
                {
                    dblStack.Push(ans1);
                    return;
                }
                if (ans3 == 0)
                {
                    dblStack.Push(ans2);
                    return;
                }
            }
            dblStack.Push(0);
        }

        private void Dec2BcdStack()
        {
            // Rewrites the decimal digits as hexadecimal digits (packed BCD): 1234 becomes 0x1234
            // and is pushed as 4660. A negative value that does not round to 0 throws when
            // converted to uint.
            uint Num = System.Convert.ToUInt32(dblStack.Pop());
            dblStack.Push(HornerScheme(Num, 10, 16));
        }

        /// <summary>
        /// Recursively splits Num into base-Divider digits and rebuilds them most significant first
        /// with Factor as the base. For 1234 the calls return 1, 18 and 291, and finally 291 * 16 +
        /// 4 = 4660. The recursion stops when both quotient and remainder are 0, which also maps 0
        /// to 0.
        /// </summary>
        private uint HornerScheme(uint Num, uint Divider, uint Factor)
        {
          uint Remainder = 0;
          uint Quotient = 0;
          uint Result = 0;

          Remainder = Num % Divider;
          Quotient = Num / Divider;

          if ((Quotient != 0) || (Remainder != 0))
          {
            Result += HornerScheme(Quotient, Divider, Factor) * Factor + Remainder;
          }
          return Result;
        }


        /// <summary>
        /// Drops the opening quote, joins the following tokens with single spaces until a quote
        /// appears, then removes every quote. The tokens "'hello" and "world'" push "hello world".
        /// Runs of spaces or tabs inside the quotes collapse to one space because the split removed
        /// them, and without a closing quote every remaining token is absorbed.
        /// </summary>
        private void SaveStringVar(String tk,Stack<String> tks)
        {
            String s1 = tk.Substring(1);
            int cpi = s1.IndexOf("'");
            while (cpi < 0 && tks.Count > 0)
            {
                s1 = s1 + " " + tks.Pop();
                cpi = s1.IndexOf("'");
            }
            // remove the quotes
            s1=s1.Replace("'","");
            strStack.Push(s1);
        }
        /// <summary>
        /// process '(COMMAND:args...)' where COMMAND is one of e.g.
        /// SPLIT,VKD,VKU,EXEC,KILL,SPEAK,SOUND,VOICE,VOICEVOLUME,SAVEFLIGHT
        /// </summary>
        private Boolean ProcessCommand(String farCmd,Stack<String> tks)
        {
            try
            {
                // Joins following tokens with single spaces until a ")" appears, consuming them
                // from tks whatever the outcome. The whole joined text, parentheses included, is
                // what gets recorded.
                String farCmd2 = farCmd;
                int cpi = farCmd2.IndexOf(")");
                while (cpi < 0 && tks.Count > 0)
                {
                    farCmd2 = farCmd2+" "+tks.Pop();
                    cpi = farCmd2.IndexOf(")");
                }
                // (ONESHOT) is matched anywhere in the text; every other command is matched by its
                // prefix, and the first match wins. A recognised command is only recorded in
                // assiList here, not executed.
                if (farCmd2.Contains("(ONESHOT)"))
                {
                    assiList.Add(new RPNAssignment(farCmd2));
                    return true;
                }
                if (farCmd2.StartsWith("(SPLIT:"))
                {
                    assiList.Add(new RPNAssignment(farCmd2));
                    return true;
                }
                if (farCmd2.StartsWith("(SLEEP:"))
                {
                    assiList.Add(new RPNAssignment(farCmd2));
                    return true;
                }
                if (farCmd2.StartsWith("(WAIT:"))
                {
                    assiList.Add(new RPNAssignment(farCmd2));
                    return true;
                }
                if (farCmd2.StartsWith("(EXEC:"))
                {
                    assiList.Add(new RPNAssignment(farCmd2));
                    return true;
                }
                if (farCmd2.StartsWith("(KILL:"))
                {
                    assiList.Add(new RPNAssignment(farCmd2));
                    return true;
                }
                if (farCmd2.StartsWith("(FOCUS:"))
                {
                    assiList.Add(new RPNAssignment(farCmd2));
                    return true;
                }
                if (farCmd2.StartsWith("(VKD:"))
                {
                    assiList.Add(new RPNAssignment(farCmd2));
                    return true;
                }
                if (farCmd2.StartsWith("(VKU:"))
                {
                    assiList.Add(new RPNAssignment(farCmd2));
                    return true;
                }
                if (farCmd2.StartsWith("(SOUND:"))
                {
                    assiList.Add(new RPNAssignment(farCmd2));
                    return true;
                }
                if (farCmd2.StartsWith("(RANDOMSOUND:"))
                {
                    assiList.Add(new RPNAssignment(farCmd2));
                    return true;
                }
                if (farCmd2.StartsWith("(STOPRANDOMSOUND:"))
                {
                    assiList.Add(new RPNAssignment(farCmd2));
                    return true;
                }
                if (farCmd2.StartsWith("(SOUNDLOOP:"))
                {
                    assiList.Add(new RPNAssignment(farCmd2));
                    return true;
                }
                if (farCmd2.StartsWith("(STOPSOUND:"))
                {
                    assiList.Add(new RPNAssignment(farCmd2));
                    return true;
                }
                if (farCmd2.StartsWith("(SOUNDVOLUME:"))
                {
                    assiList.Add(new RPNAssignment(farCmd2));
                    return true;
                }
                if (farCmd2.StartsWith("(SAVEFLIGHT:"))
                {
                    assiList.Add(new RPNAssignment(farCmd2));
                    return true;
                }
                if (farCmd2.StartsWith("(VOICE:"))
                {
                    assiList.Add(new RPNAssignment(farCmd2));
                    return true;
                }
                if (farCmd2.StartsWith("(VOICERATE:"))
                {
                    assiList.Add(new RPNAssignment(farCmd2));
                    return true;
                }
                if (farCmd2.StartsWith("(VOICEVOLUME:"))
                {
                    assiList.Add(new RPNAssignment(farCmd2));
                    return true;
                }
                if (farCmd2.StartsWith("(SCRIPTFILE:"))
                {
                    assiList.Add(new RPNAssignment(farCmd2));
                    return true;
                }
                if (farCmd2.StartsWith("(CHECKLIST:"))
                {
                    assiList.Add(new RPNAssignment(farCmd2));
                    return true;
                }
                if (farCmd2.StartsWith("(AAO_CL_STOP"))
                {
                    assiList.Add(new RPNAssignment(farCmd2));
                    return true;
                }
                if (farCmd2.StartsWith("(CONVERSATION:"))
                {
                    assiList.Add(new RPNAssignment(farCmd2));
                    return true;
                }
                if (farCmd2.StartsWith("(AAO_CV_STOP:"))
                {
                    assiList.Add(new RPNAssignment(farCmd2));
                    return true;
                }
                if (farCmd2.StartsWith("(READFLIGHTPLAN"))
                {
                    assiList.Add(new RPNAssignment(farCmd2));
                    return true;
                }
                if (farCmd2.StartsWith("(SIMTEXT:"))
                {
                    assiList.Add(new RPNAssignment(farCmd2));
                    return true;
                }

                // SPEAK is the only command whose text is rewritten before recording: %1 to %5
                // take numbers, and %s1 to %s5, plain or with a u, l or s suffix, take strings.
                if (farCmd2.StartsWith("(SPEAK:"))
                {
                    if (farCmd2.Contains("%"))
                    {
                        Stack<String> ss = new Stack<string>();
                        // Numbers are popped in placeholder order onto a second stack and then
                        // taken back off it, which reverses them so %1 gets the deepest popped
                        // value. With 10 then 20 pushed, "(SPEAK:%1 and %2)" becomes "(SPEAK:10
                        // and 20)". The numbers are formatted with the current culture, not
                        // numberFormat.
                        if (farCmd2.Contains("%1") && dblStack.Count>0)
                        {
                            ss.Push(dblStack.Pop().ToString());
                        }
                        if (farCmd2.Contains("%2") && dblStack.Count>0)
                        {
                            ss.Push(dblStack.Pop().ToString());
                        }
                        if (farCmd2.Contains("%3") && dblStack.Count>0)
                        {
                            ss.Push(dblStack.Pop().ToString());
                        }
                        if (farCmd2.Contains("%4") && dblStack.Count>0)
                        {
                            ss.Push(dblStack.Pop().ToString());
                        }
                        if (farCmd2.Contains("%5") && dblStack.Count>0)
                        {
                            ss.Push(dblStack.Pop().ToString());
                        }
                        if (farCmd2.Contains("%1") && ss.Count>0)
                        {
                            farCmd2 = farCmd2.Replace("%1",ss.Pop());
                        }
                        if (farCmd2.Contains("%2") && ss.Count>0)
                        {
                            farCmd2 = farCmd2.Replace("%2",ss.Pop());
                        }
                        if (farCmd2.Contains("%3") && ss.Count>0)
                        {
                            farCmd2 = farCmd2.Replace("%3",ss.Pop());
                        }
                        if (farCmd2.Contains("%4") && ss.Count>0)
                        {
                            farCmd2 = farCmd2.Replace("%4",ss.Pop());
                        }
                        if (farCmd2.Contains("%5") && ss.Count>0)
                        {
                            farCmd2 = farCmd2.Replace("%5",ss.Pop());
                        }

                        // Strings are not reversed: each test pops the current top string, so the
                        // first placeholder tested gets the most recently pushed string. The u, l
                        // and s forms are tested before plain %s1 to %s5 because "%s1u" also
                        // contains "%s1".
                        if (farCmd2.Contains("%s1u") && strStack.Count>0)
                        {
                            farCmd2 = farCmd2.Replace("%s1u",strStack.Pop().ToUpper());
                        }
                        if (farCmd2.Contains("%s2u") && strStack.Count>0)
                        {
                            farCmd2 = farCmd2.Replace("%s2u",strStack.Pop().ToUpper());
                        }
                        if (farCmd2.Contains("%s3u") && strStack.Count>0)
                        {
                            farCmd2 = farCmd2.Replace("%s3u",strStack.Pop().ToUpper());
                        }
                        if (farCmd2.Contains("%s4u") && strStack.Count>0)
                        {
                            farCmd2 = farCmd2.Replace("%s4u",strStack.Pop().ToUpper());
                        }
                        if (farCmd2.Contains("%s5u") && strStack.Count>0)
                        {
                            farCmd2 = farCmd2.Replace("%s5u",strStack.Pop().ToUpper());
                        }
                        if (farCmd2.Contains("%s1l") && strStack.Count>0)
                        {
                            farCmd2 = farCmd2.Replace("%s1l",strStack.Pop().ToLower());
                        }
                        if (farCmd2.Contains("%s2l") && strStack.Count>0)
                        {
                            farCmd2 = farCmd2.Replace("%s2l",strStack.Pop().ToLower());
                        }
                        if (farCmd2.Contains("%s3l") && strStack.Count>0)
                        {
                            farCmd2 = farCmd2.Replace("%s3l",strStack.Pop().ToLower());
                        }
                        if (farCmd2.Contains("%s4l") && strStack.Count>0)
                        {
                            farCmd2 = farCmd2.Replace("%s4l",strStack.Pop().ToLower());
                        }
                        if (farCmd2.Contains("%s5l") && strStack.Count>0)
                        {
                            farCmd2 = farCmd2.Replace("%s5l",strStack.Pop().ToLower());
                        }

                        if (farCmd2.Contains("%s1s") && strStack.Count>0)
                        {
                            // The s form lower-cases the string and spells it with Spell, so "ab1"
                            // becomes "alpha bravo one ".
                            farCmd2 = farCmd2.Replace("%s1s",Spell(strStack.Pop().ToLower()));
                        }
                        if (farCmd2.Contains("%s2s") && strStack.Count>0)
                        {
                            farCmd2 = farCmd2.Replace("%s2s",Spell(strStack.Pop().ToLower()));
                        }
                        if (farCmd2.Contains("%s3s") && strStack.Count>0)
                        {
                            farCmd2 = farCmd2.Replace("%s3s",Spell(strStack.Pop().ToLower()));
                        }
                        if (farCmd2.Contains("%s4s") && strStack.Count>0)
                        {
                            farCmd2 = farCmd2.Replace("%s4s",Spell(strStack.Pop().ToLower()));
                        }
                        if (farCmd2.Contains("%s5s") && strStack.Count>0)
                        {
                            farCmd2 = farCmd2.Replace("%s5s",Spell(strStack.Pop().ToLower()));
                        }

                        if (farCmd2.Contains("%s1") && strStack.Count>0)
                        {
                            farCmd2 = farCmd2.Replace("%s1",strStack.Pop());
                        }
                        if (farCmd2.Contains("%s2") && strStack.Count>0)
                        {
                            farCmd2 = farCmd2.Replace("%s2",strStack.Pop());
                        }
                        if (farCmd2.Contains("%s3") && strStack.Count>0)
                        {
                            farCmd2 = farCmd2.Replace("%s3",strStack.Pop());
                        }
                        if (farCmd2.Contains("%s4") && strStack.Count>0)
                        {
                            farCmd2 = farCmd2.Replace("%s4",strStack.Pop());
                        }
                        if (farCmd2.Contains("%s5") && strStack.Count>0)
                        {
                            farCmd2 = farCmd2.Replace("%s5",strStack.Pop());
                        }


                    }
                    assiList.Add(new RPNAssignment(farCmd2));
                    return true;
                }
            }
            catch
            {
                // An exception while building the command still reports the token as handled, so
                // evaluation carries on with the next token.
                return true;
            }
            // Unrecognised text: the caller goes on to test the original token as an operator.
            return false;
        }

        /// <summary>
        /// Replaces each letter and digit with its spoken word followed by a space and drops every
        /// other character, so "a-9" becomes "alpha niner " with a trailing space. Upper-case
        /// letters are lowered first.
        /// </summary>
        private String Spell(String source)
        {
            String result = "";
            for (int i = 0; i < source.Length; i++)
            {
                switch (source.ToLower()[i])
                {
                    case 'a':
                        result += "alpha ";
                        break;
                    case 'b':
                        result += "bravo ";
                        break;
                    case 'c':
                        result += "charlie ";
                        break;
                    case 'd':
                        result += "delta ";
                        break;
                    case 'e':
                        result += "echo ";
                        break;
                    case 'f':
                        result += "foxtrot ";
                        break;
                    case 'g':
                        result += "golf ";
                        break;
                    case 'h':
                        result += "hotel ";
                        break;
                    case 'i':
                        result += "india ";
                        break;
                    case 'j':
                        result += "juliet ";
                        break;
                    case 'k':
                        result += "kilo ";
                        break;
                    case 'l':
                        result += "lima ";
                        break;
                    case 'm':
                        result += "mike ";
                        break;
                    case 'n':
                        result += "november ";
                        break;
                    case 'o':
                        result += "oscar ";
                        break;
                    case 'p':
                        result += "papa ";
                        break;
                    case 'q':
                        result += "quebec ";
                        break;
                    case 'r':
                        result += "romeo ";
                        break;
                    case 's':
                        result += "sierra ";
                        break;
                    case 't':
                        result += "tango ";
                        break;
                    case 'u':
                        result += "uniform ";
                        break;
                    case 'v':
                        result += "victor ";
                        break;
                    case 'w':
                        result += "whiskey ";
                        break;
                    case 'x':
                        result += "xray ";
                        break;
                    case 'y':
                        result += "yankee ";
                        break;
                    case 'z':
                        result += "zulu ";
                        break;
                    case '0':
                        result += "zero ";
                        break;
                    case '1':
                        result += "one ";
                        break;
                    case '2':
                        result += "two ";
                        break;
                    case '3':
                        result += "three ";
                        break;
                    case '4':
                        result += "four ";
                        break;
                    case '5':
                        result += "five ";
                        break;
                    case '6':
                        result += "six ";
                        break;
                    case '7':
                        result += "seven ";
                        break;
                    case '8':
                        result += "eight ";
                        break;
                    case '9':
                        result += "niner ";
                        break;
                    default:
                        break;
                }
            }
            return result;
        }


        /// <summary>
        /// evaluate any RPN embedded in a display string. values are inside two % signs
        /// e.g. Flight Level %altitude 500 / % like "FL350"
        /// </summary>
        private string EvalDisplayString(String dispStr)
        {
            // Text outside %...% pairs is copied through. Each pair's contents are evaluated, but
            // the number is written only when a !format! or {if}...{end} suffix follows, so a bare
            // "%1 2 +%" adds nothing.
            String outStr = "";
            try
            {
                // i marks the start of text not yet copied; index1 and index2 are the opening and
                // closing '%' of the current piece.
                int i = 0;
                String tmpStr = dispStr;
                int index1 = tmpStr.IndexOf("%");
                while (index1 >= 0)
                {
                    if (index1 > i)
                    {
                        outStr += tmpStr.Substring(i, index1 - i);
                    }

                    // If the closing '%' is followed by a character other than '!' or '{' and
                    // another '%' exists later, that later '%' becomes the closing one.
                    int index2 = tmpStr.IndexOf("%", index1 + 1);
                    // skip any non percent escapes
                    if (tmpStr.Length > index2 + 1 && tmpStr[index2 + 1] != '!' && tmpStr[index2 + 1] != '{' && tmpStr.IndexOf("%", index2 + 1) > index2)
                    {
                        index2 = tmpStr.IndexOf("%", index2 + 1);
                    }

                    if (index2 > index1)
                    {
                        String rpnStr = tmpStr.Substring(index1 + 1, index2 - index1 - 1);
                        // Runs on the stacks of the evaluation that reached this string and pops
                        // its own result; a failing fragment gives 0.
                        double numResult = InnerParse(rpnStr);

                        // check for formatting

                        String rpnStr2Format = tmpStr.Substring(index2 + 1);
                        // !...! holds a format ending in f (fixed decimals) or d (integer). index2
                        // is moved onto the closing '!' so copying resumes after it.
                        if (rpnStr2Format.StartsWith("!"))
                        {
                            int index3 = rpnStr2Format.IndexOf("!", 1);
                            String rpnStr3Str = rpnStr2Format.Substring(1, index3 - 1);
                            index2 += rpnStr3Str.Length + 2;
                            if (rpnStr3Str.EndsWith("f"))
                            {
                                String rpnStr4Format = rpnStr3Str.Substring(0, rpnStr3Str.Length - 1);
                                // A leading 0 followed by a digit asks for zero padding: "!05.2f!"
                                // builds "{0,5:00000.00}", so 3.14159 prints as "00003.14".
                                if (rpnStr4Format.Length >= 2 && rpnStr4Format[0] == '0' && rpnStr4Format[1] != '.')
                                {
                                    rpnStr4Format = rpnStr4Format.Substring(1);
                                    String[] nStrs = rpnStr4Format.Split('.');
                                    if (nStrs.Length == 2)
                                    {
                                        String xStr = "{0," + nStrs[0] + ":";
                                        for (int zero = 0; zero < Int32.Parse(nStrs[0]); zero++)
                                        {
                                            xStr += "0";
                                        }
                                        xStr += ".";
                                        for (int n1 = 0; n1 < Int32.Parse(nStrs[1]); n1++)
                                        {
                                            xStr += "0";
                                        }
                                        xStr += "}";
                                        // numberFormat (en-US) makes the decimal separator '.'
                                        // whatever the machine culture.
                                        outStr += String.Format(numberFormat, xStr, numResult);
                                    }
                                }
                                else
                                {
                                    // strip any padding
                                    if (rpnStr4Format[1] != '.')
                                    {
                                        // A one-character prefix such as a space is dropped here,
                                        // so "! 5.2f!" and "!5.2f!" both use "5.2".
                                        rpnStr4Format = rpnStr4Format.Substring(1);
                                    }
                                    String[] nStrs = rpnStr4Format.Split('.');
                                    if (nStrs.Length == 2)
                                    {
                                        // The integer part uses ### so no leading zeros appear:
                                        // "!5.2f!" prints 3.14159 as " 3.14", right-aligned in
                                        // five characters, and 0.5 as "  .50".
                                        String xStr = "{0," + nStrs[0] + ":###.";
                                        for (int zero = 0; zero < Int32.Parse(nStrs[1]); zero++)
                                        {
                                            xStr += "0";
                                        }
                                        xStr += "}";
                                        outStr += String.Format(numberFormat, xStr, numResult);
                                    }
                                }
                            }

                            // Integer format: an optional '+' writes a plus sign before positive
                            // values, then "0N" pads with zeros and " N" with spaces to N digits.
                            // "!+03d!" with 7 gives "+007". With -5 and "!03d!" the sign is
                            // written before the padding, giving "-005".
                            if (rpnStr3Str.EndsWith("d"))
                            {
                                String rpnStr4Format = rpnStr3Str.Substring(0, rpnStr3Str.Length - 1);
                                String lead = "";
                                int padF = 0;
                                try
                                {
                                    if (rpnStr4Format.StartsWith("+"))
                                    {
                                        if (numResult > 0)
                                        {
                                            outStr += "+";
                                        }
                                        rpnStr4Format = rpnStr4Format.Substring(1);
                                    }
                                    if (rpnStr4Format.StartsWith("0"))
                                    {
                                        lead = "0";
                                        // A width that does not parse leaves padF at 0, and the
                                        // empty catch below hides the error, so the number prints
                                        // unpadded.
                                        padF = Int32.Parse(rpnStr4Format.Substring(1));
                                    }
                                    else if (rpnStr4Format.StartsWith(" "))
                                    {
                                        lead = " ";
                                        padF = Int32.Parse(rpnStr4Format.Substring(1));
                                    }
                                }
                                catch
                                {

                                }
                                // Convert.ToInt32 rounds halves to even, so 2.5 prints as 2 and
                                // 3.5 as 4. A value beyond the int range throws, and the whole
                                // string becomes "ERR".
                                String padStr = (Convert.ToInt32(numResult)).ToString("D", numberFormat);
                                if (padStr.StartsWith("-"))
                                {
                                    outStr += "-";
                                    padStr = padStr.Substring(1);
                                }
                                while (padStr.Length < padF)
                                {
                                    padStr = lead + padStr;

                                }
                                outStr += padStr;

                            }
                        }
                        else if (rpnStr2Format.StartsWith("{if}"))
                        {
                            // {if}...{end} after a value chooses between texts, each run through
                            // EvalDisplayString again. Only a result of exactly 1 counts as true,
                            // and the first {end} closes the block, so blocks do not nest. "%1 2
                            // <%{if}low{else}high{end}" gives "low".
                            int index4 = rpnStr2Format.IndexOf("{end}", 1);
                            int index5 = rpnStr2Format.IndexOf("{else}", 1);
                            String rpnStr5Str = rpnStr2Format.Substring(0, index4 + 5);
                            // index2 is moved onto the last character of {end} so copying resumes
                            // after the block.
                            index2 += rpnStr5Str.Length;
                            if (index5 > 0 && index5 < index4)
                            {
                                if (numResult == 1)
                                {
                                    outStr += EvalDisplayString(rpnStr2Format.Substring(4, index5 - 4));
                                }
                                else
                                {
                                    outStr += EvalDisplayString(rpnStr2Format.Substring(index5 + 6, index4 - index5 - 6));
                                }
                            }
                            else if (numResult == 1)
                            {
                                // With no {else}, a false condition writes nothing.
                                outStr += EvalDisplayString(rpnStr2Format.Substring(4, index4 - 4));
                            }

                        }
                    }

                    // Copying resumes after the closing '%' or after the suffix consumed above.
                    i = index2 + 1;
                    index1 = tmpStr.IndexOf("%", index2 + 1);
                }
                if (i < tmpStr.Length)
                {
                    outStr += tmpStr.Substring(i);
                }
                // When nothing was produced the input comes back unchanged, so text without any
                // '%' passes through, and so does "%5%", whose bare value writes nothing.
                if (outStr.Length == 0)
                {
                    return dispStr;
                }
            }
            catch
            {
                // Any exception replaces the whole output with "ERR", for example a format without
                // its closing '!' or a width in an f format that does not parse.
                outStr = "ERR";
            }
            return outStr;
        }

        #endregion
    }
}
