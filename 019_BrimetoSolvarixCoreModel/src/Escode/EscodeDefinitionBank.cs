/*
 * Holds a list of feature groups and shows each one as a named list of code definitions that
 * callers can search, edit, number and turn into script lines. The Bank property builds one
 * EscodeDefinitionList per stored group every time it is read, so GetList, GetCode, RemoveCode,
 * AddCode and the script methods all walk newly built lists. Add and UpdateItem write straight
 * into the stored group list. The list whose name equals the favourites field gets its own
 * handling: RemoveCode clears it first, GetPageNames can leave it out, and GetScript skips it but
 * marks codes that it also holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Storage.Core.Model.Feature;

namespace Brimeto.Solvarix.Core.Model.Escode
{
    public class EscodeDefinitionBank
    {
        private readonly List<FeatureGroupModel> _featureGroupModelList;

        /// <summary>
        /// Not cached: every read calls InitBank and builds new list objects in group order, so two
        /// reads return different instances.
        /// </summary>
        public List<EscodeDefinitionList> Bank => InitBank();

        /// <summary>
        /// Receives the name of each list passed to Add.
        /// </summary>
        private readonly List<string> _lists;
        private readonly List<string> _codes;

        /// <summary>
        /// Flattens the definitions list by list, in bank order; each read rebuilds Bank.
        /// </summary>
        public List<EscodeDefinition> AllEscodeDefinitions => Bank.SelectMany(x => x.List).ToList();

        /// <summary>
        /// Name that marks the favourites list; it is empty unless a subclass assigns it, and while
        /// empty, a list with an empty name counts as favourites.
        /// </summary>
        protected string favourites = string.Empty;

        /// <summary>
        /// Keeps the caller's group list itself rather than a copy, so Add and UpdateItem change
        /// that same list.
        /// </summary>
        public EscodeDefinitionBank(List<FeatureGroupModel> featureGroupModelList)
        {
            _featureGroupModelList = featureGroupModelList;
            _lists = new List<string>();
            _codes = new List<string>();
        }

        private List<EscodeDefinitionList> InitBank()
        {
            var liststmp = new List<EscodeDefinitionList>();

            foreach (var item in _featureGroupModelList)
            {
                liststmp.Add(new EscodeDefinitionList(item));
            }

            return liststmp;
        }

        /// <summary>
        /// Strips leading and trailing spaces first, then leading and trailing double quotes; null
        /// is returned unchanged. For a quoted ab padded with spaces, the spaces go first and then
        /// the quotes, leaving ab, but any spaces inside the quotes stay.
        /// </summary>
        private string Unquote(string s)
        {
            string uq = s;
            if (uq != null)
            {
                while (uq.StartsWith(" "))
                    uq = uq.Substring(1);
                while (uq.EndsWith(" "))
                    uq = uq.Substring(0, uq.Length - 1);
                while (uq.StartsWith("\""))
                    uq = uq.Substring(1);
                while (uq.EndsWith("\""))
                    uq = uq.Substring(0, uq.Length - 1);
            }
            return uq;
        }

        private bool IsCompileChar(char c)
        {
            if (c == '"' || c == '\'')
                return true;
            return false;
        }

        private bool IsSame(char token, char c)
        {
            if (token == c)
                return true;
            return false;
        }

        /// <summary>
        /// Splits source on CurrentToken, treating text between two quote characters (either kind)
        /// as one token even if it contains the delimiter; anything between a closing quote and the
        /// next delimiter is dropped. Trace for "a,b",c with ',': Start skips the quote, End stops
        /// at the closing quote, so "a,b" is taken, and Index moves on to the comma; then c is read
        /// up to the end, giving a,b and c.
        /// </summary>
        private void ParseTokens(string source, ref List<string> Tokens, char CurrentToken)
        {
            int Start = 0;
            int Index = 0;
            int End = 0;
            int Count = source.Length;
            if (Count <= 0)
                return;

            do
            {
                if (IsCompileChar(source[Start]))
                {
                    Start++;
                    Index = Start;
                    while (Index < Count && !IsCompileChar(source[Index]))
                        Index++;
                    End = Index;
                    while (Index < Count && !IsSame(source[Index], CurrentToken))
                        Index++;
                }
                else
                {
                    Index = Start;
                    while (Index < Count && !IsSame(source[Index], CurrentToken))
                        Index++;
                    End = Index;
                }

                string Temp = source.Substring(Start, End - Start);
                Temp = Temp.Trim();
                Tokens.Add(Temp);
                Index++;
                Start = Index;
            }
            while (Start < Count);

            // The loop stops once Start passes the end, so a trailing delimiter would otherwise be
            // lost; for a, this adds an empty token after a.
            if (source[Count - 1] == CurrentToken)
                Tokens.Add("");
        }

        /// <summary>
        /// Returns the first list whose name matches exactly, with case counting, or null; any
        /// exception while building or walking Bank also yields null.
        /// </summary>
        public EscodeDefinitionList GetList(string listname)
        {
            try
            {
                foreach (var lst in Bank)
                {
                    if (lst.Name == listname)
                    {
                        return lst;
                    }
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Stores the list in the group list, so the next read of Bank includes it, and records its
        /// name in _lists.
        /// </summary>
        public void Add(EscodeDefinitionList newEscodeDefinitionList)
        {
            _featureGroupModelList.Add(newEscodeDefinitionList);
            _lists.Add(newEscodeDefinitionList.Name);
        }

        /// <summary>
        /// Returns the first definition with that exact name, searching lists in bank order and
        /// skipping null lists; null if none matches.
        /// </summary>
        public EscodeDefinition GetCode(string codename)
        {
            foreach (var templst in Bank)
            {
                if (templst != null)
                {
                    foreach (var lst in templst.List)
                    {
                        if (lst.Name == codename)
                        {
                            return lst;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Replaces a stored feature model in place, found by group name and then by code name,
        /// both matched exactly; if either is not found, nothing changes and no error is raised.
        /// </summary>
        public void UpdateItem(EscodeDefinition escodeDefinition)
        {
            //Get the current index (if there is one).
            int groupIndex = _featureGroupModelList.FindIndex(x => string.Equals(x.Name, escodeDefinition.GroupName));

            if (groupIndex < 0)
            {
                return;
            }

            int codeIndex = _featureGroupModelList[groupIndex].FeatureModelList.FindIndex(x => string.Equals(x.Name, escodeDefinition.Name));
            if (codeIndex < 0)
            {
                return;
            }

            // Written into the slot found above, so the group keeps its order.
            var codeDef = (FeatureModel)escodeDefinition;
            _featureGroupModelList[groupIndex].FeatureModelList[codeIndex] = codeDef;
        }

        /// <summary>
        /// Starts at 0, so an empty bank or one with only negative numbers returns 0; numbers 3, 7
        /// and 5 return 7.
        /// </summary>
        public int getmaxnumber()
        {
            int maxnum = 0;
            int codenum = 0;
            foreach (var templst in Bank)
            {
                if (templst != null)
                {
                    foreach (var lst in templst.List)
                    {
                        codenum = lst.Number;
                        if (codenum > maxnum)
                        {
                            maxnum = codenum;
                        }
                    }
                }
            }

            return maxnum;
        }

        public bool RemoveCode(string codename)
        {
            bool found = false;

            //Remove the name from the favourites first.
            foreach (var templist in Bank)
            {
                if (templist == null)
                {
                    continue;
                }

                // This first pass only touches the favourites list; other lists are handled by the
                // second pass.
                if (templist.Name != favourites)
                {
                    continue;
                }

                int index = 0;
                if (templist != null)
                {
                    foreach (var code in templist.List)
                    {
                        if (code.Name == codename)
                        {
                            templist.RemoveAt(index);
                            // Only the first match is removed, and the break ends the loop right
                            // after the removal.
                            break;
                        }

                        index++;
                    }
                }
            }

            // The first matching code in any list, the favourites list included, is removed, and
            // the method returns true; the favourites pass above never sets found, so the result
            // reflects only this pass.
            foreach (var templist in Bank)
            {
                if (templist != null)
                {
                    int index = 0;
                    foreach (var code in templist.List)
                    {
                        if (code.Name == codename)
                        {
                            templist.RemoveAt(index);
                            found = true;
                            return found;
                        }

                        index++;
                    }
                }
            }

            return found;
        }

        /// <summary>
        /// Adds the definition to the first list whose name matches groupname without regard to
        /// case. If no list matches, it creates a new list with that name and stores it through
        /// Add.
        /// </summary>
        public void AddCode(EscodeDefinition newdef, string groupname)
        {
            //Add newly created code to the code list.
            bool found = false;
            foreach (var templist in Bank)
            {
                if (templist == null)
                {
                    continue;
                }

                if (templist.Name.ToLower().Equals(groupname.ToLower()))
                {
                    templist.Add(newdef);
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                var newlist = new EscodeDefinitionList(groupname);
                newlist.Add(newdef);
                Add(newlist);
            }
        }

        //gets a list of page names included in the bank
        public List<string> GetPageNames(bool includefavourites)
        {
            // Keeps bank order; with includefavourites false, every list named like favourites is
            // left out.
            var toreturn = new List<string>();

            //Locate the name in the various lists.
            foreach (var templist in Bank)
            {
                if (includefavourites == false)
                {
                    if (templist.Name != favourites)
                    {
                        toreturn.Add(templist.Name);
                    }
                }
                else
                {
                    toreturn.Add(templist.Name);
                }
            }

            return toreturn;
        }

        /// <summary>
        /// Builds script lines: for each non-favourites list, a $-prefixed list name followed by
        /// the script of each of its codes. A code whose name is also in the favourites list gets a
        /// % prefix. For list Main with codes A and B, where favourites holds B, the output is
        /// $Main, A's script, and % followed by B's script.
        /// </summary>
        public List<string> GetScript()
        {
            var pagecodenames = new List<string>();
            var favouritecodenames = new List<string>();

            //find all the favourite codes first
            foreach (var templist in Bank)
            {
                if (templist.Name == favourites)
                {
                    foreach (var lst in templist.List)
                    {
                        favouritecodenames.Add(lst.Name);
                    }
                }
            }

            //add the data
            foreach (EscodeDefinitionList templist in Bank)
            {
                // The favourites list emits no lines of its own; its membership only shows up as %
                // marks on codes in other lists.
                bool isfavourite = templist.Name == favourites;
                if (isfavourite == false)
                {
                    pagecodenames.Add("$" + templist.Name);

                    foreach (var code in templist.List)
                    {
                        //check if the code pagename exists in the favourite list
                        bool instorageallready = false;
                        foreach (var storagestring in favouritecodenames)
                        {
                            if (storagestring.Equals(code.Name))
                            {
                                instorageallready = true;
                                break;
                            }
                        }

                        var escodegetscript = code.GetScript();
                        if (instorageallready)
                        {
                            pagecodenames.Add("%" + escodegetscript);
                        }
                        else
                        {
                            pagecodenames.Add(escodegetscript);
                        }
                    }
                }
            }

            return pagecodenames;
        }
    }
}
