/*
 * Exposes a caller-supplied list of SolvarixFragment pages to a pager; the page count, the page
 * itself and its title all read that one list, which is held by reference and not copied.
 */
using AndroidX.Fragment.App;
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Application.Droid.Fragments;

namespace Brimeto.Solvarix.Application.Droid.Helper.Adapter
{
    public class SimpleFragmentPagerAdapter : FragmentPagerAdapter
    {
        private readonly List<SolvarixFragment> _fragments;
        public SimpleFragmentPagerAdapter(FragmentManager fragmentManager, List<SolvarixFragment> fragments) : base(fragmentManager)
        {
            this._fragments = fragments;
        }

        public override int Count => this._fragments.Count;

        public override Fragment GetItem(int position)
        {
            return this._fragments[position];
        }

        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            // The fragment's Title is wrapped in a Java string because the Android pager expects
            // an ICharSequence.
            return new Java.Lang.String(this._fragments[position].Title);
        }
    }
}
