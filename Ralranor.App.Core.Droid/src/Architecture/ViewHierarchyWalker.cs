/*
 * Walks an Android view tree depth-first, visiting each parent's children in index order, to
 * collect views for binding. FindAllRelevantViews keys views by their Android id, or by a running
 * counter for tagged views without an id. It also descends into a NavigationView's first header.
 * The other entry points return flat lists of tagged views or views of a given type. Each public
 * entry point seeds the shared counter or list and then recurses.
 */
using Android.Views;
using Android.Widget;
using Google.Android.Material.Navigation;
using Ralranor.App.Core.Droid.Widget;
using Ralranor.App.Core.Logging;
using System.Collections.Generic;

namespace Ralranor.App.Core.Droid.Architecture
{
    public static class ViewHierarchyWalker
    {
        /// <summary>
        /// Does not include the parent itself, unlike FindAllViewsWithBindings and FindAllViews.
        /// </summary>
        public static Dictionary<int, View> FindAllRelevantViews(ViewGroup parent)
        {
            Dictionary<int, View> viewsWithId = new Dictionary<int, View>();
            int id = 1;
            return FindAllRelevantViewsRecursive(parent, ref id, viewsWithId);
        }

        public static Dictionary<int, View> FindAllRelevantViewsRecursive(ViewGroup parent, ref int id, Dictionary<int, View> bindableViews)
        {
            foreach (View child in EnumerateChildViews(parent))
            {
                // Views with a positive id are keyed by that id; on a duplicate the first one
                // found is kept and the clash is logged.
                if(child.Id > 0)
                {
                    if (bindableViews.ContainsKey(child.Id))
                    {
                        CoreMainActivity.CoreApp?.AppLog.Error(() =>
                        {
                            return "Warning multiple same keys in View -> key: " + child.Id;
                        });
                    }
                    else
                    {
                        bindableViews.Add(child.Id, child);
                    }
                }
                else if (child.Tag != null)
                {
                    // Tagged views without an id get sequential keys starting at 1. The counter is
                    // passed by ref, so numbering continues across nested groups: the first two
                    // such views anywhere in the tree get 1 and 2.
                    bindableViews.Add(id++, child);
                }

                var navigationView = child as Google.Android.Material.Navigation.NavigationView;
                // Index 0 only; for any view that is not a NavigationView this is null and the
                // branch is skipped.
                var headerLayout = navigationView?.GetHeaderView(0);

                if (headerLayout is ViewGroup headerView)
                {
                    FindAllRelevantViewsRecursive(headerView, ref id, bindableViews);
                }

                if (child is ViewGroup childGroup)
                {
                    FindAllRelevantViewsRecursive(childGroup, ref id, bindableViews);
                }
            }
            return bindableViews;
        }

        /// <summary>
        /// Collects every view with a non-null Tag, root included, in depth-first order.
        /// </summary>
        public static List<View> FindAllViewsWithBindings(this ViewGroup parent)
        {
            List<View> bindableViews = new List<View>();

            int id = 1;
            if (parent.Tag != null)
            {
                bindableViews.Add(parent);
            }
            return FindAllViewsWithBindingsRecursive(parent, ref id, bindableViews);
        }

        public static List<View> FindAllViewsWithBindingsRecursive(ViewGroup parent, ref int id, List<View> bindableViews)
        {
            foreach (View child in EnumerateChildViews(parent))
            {
                if (child.Tag != null)
                {
                    bindableViews.Add(child);
                }

                if (child is ViewGroup childGroup)
                {
                    FindAllViewsWithBindingsRecursive(childGroup, ref id, bindableViews);
                }
            }
            return bindableViews;
        }

        /// <summary>
        /// Collects every view assignable to T, root included, in depth-first order.
        /// </summary>
        public static List<T> FindAllViews<T>(this ViewGroup parent) where T : class
        {
            var bindableViews = new List<T>();

            int id = 1;
            if (parent is T)
            {
                bindableViews.Add(parent as T);
            }
            return FindAllViewsRecursive<T>(parent, ref id, bindableViews);
        }

        public static List<T> FindAllViewsRecursive<T>(ViewGroup parent, ref int id, List<T> bindableViews) where T : class
        {
            foreach (View child in EnumerateChildViews(parent))
            {
                if (child is T)
                {
                    bindableViews.Add(child as T);
                }

                if (child is ViewGroup childGroup)
                {
                    FindAllViewsRecursive<T>(childGroup, ref id, bindableViews);
                }
            }
            return bindableViews;
        }

        /// <summary>
        /// ChildCount is read once when enumeration starts, and children are fetched lazily by
        /// index.
        /// </summary>
        static IEnumerable<View> EnumerateChildViews(ViewGroup parent)
        {
            var count = parent.ChildCount;
            for (var i = 0; i < count; i++)
            {
                yield return parent.GetChildAt(i);
            }
        }
    }
}
