/*
 * Wires Android views to an object by attributes. Inject walks the object's class hierarchy by
 * reflection, assigns the view found under each [InjectView] id, and subscribes [InjectOnClick]
 * and [InjectOnItemSelected] methods to the matching view events. Each subscription is stored as
 * an undo action in a static table keyed by the object, so a later Inject or Reset can unsubscribe
 * exactly those handlers. A missing view or a wrong view type fails fast with an exception naming
 * the member.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.App;
using Android.Views;
using Android.Widget;

namespace Brimeto.Solvarix.Application.Droid.Helper
{
    /// <summary>
    /// Binds a field or property to the view of the given id in the layout it is injected from.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class InjectView : Attribute
    {
        public int ResourceId { get; private set; }

        public InjectView(int resourceId)
        {
            ResourceId = resourceId;
        }
    }

    /// <summary>
    /// Hooks the method (object sender, EventArgs e) on the Click event of the view of the given id.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class InjectOnClick : Attribute
    {
        public int ResourceId { get; private set; }

        public InjectOnClick(int resourceId)
        {
            ResourceId = resourceId;
        }
    }

    /// <summary>
    /// Hooks the method (object sender, AdapterView.ItemSelectedEventArgs e) on the ItemSelected
    /// event of the adapter view of the given id.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class InjectOnItemSelected : Attribute
    {
        public int ResourceId { get; private set; }

        public InjectOnItemSelected(int resourceId)
        {
            ResourceId = resourceId;
        }
    }

    /// <summary>
    /// Fills the [InjectView] members of an activity, fragment, dialog or view holder from the views
    /// of its layout, and hooks its [InjectOnClick]/[InjectOnItemSelected] methods on their events.
    /// Reset undoes both, so the views can be released with the layout.
    /// </summary>
    public static class Cheeseknife
    {
        /// <summary>
        /// DeclaredOnly together with the BaseType walk visits each class's own members, private
        /// ones included, exactly once.
        /// </summary>
        private const BindingFlags MemberFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>
        /// Shared by all callers and guarded by lock; an entry keeps its parent and views
        /// referenced until Reset removes it.
        /// </summary>
        private static readonly Dictionary<object, List<Action>> Unhooks = new Dictionary<object, List<Action>>();

        public static void Inject(Activity parent)
        {
            // DecorView is the root of the whole window, so ids anywhere in the activity's layout
            // are found.
            Inject(parent, parent.Window.DecorView);
        }

        public static void Inject(object parent, View view)
        {
            if (parent == null) throw new ArgumentNullException(nameof(parent));
            if (view == null) throw new ArgumentNullException(nameof(view));

            // Unhooks the handlers of an earlier Inject first, so injecting twice never leaves a
            // view calling a method twice; views are not cleared because they are reassigned
            // below.
            Reset(parent, false);
            var unhooks = new List<Action>();

            // Climbs from the runtime type through each base class and stops before object.
            for (var type = parent.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(MemberFlags))
                {
                    var attribute = field.GetCustomAttribute<InjectView>();
                    if (attribute != null)
                    {
                        field.SetValue(parent, FindView(view, attribute.ResourceId, field.FieldType, type.Name + "." + field.Name));
                    }
                }

                foreach (var property in type.GetProperties(MemberFlags))
                {
                    var attribute = property.GetCustomAttribute<InjectView>();
                    if (attribute != null)
                    {
                        property.SetValue(parent, FindView(view, attribute.ResourceId, property.PropertyType, type.Name + "." + property.Name));
                    }
                }

                foreach (var method in type.GetMethods(MemberFlags))
                {
                    var onClick = method.GetCustomAttribute<InjectOnClick>();
                    if (onClick != null)
                    {
                        var target = FindView(view, onClick.ResourceId, typeof(View), type.Name + "." + method.Name);
                        // CreateDelegate throws ArgumentException unless the method matches
                        // (object sender, EventArgs e).
                        var handler = (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), parent, method);
                        target.Click += handler;
                        // The same handler instance is captured, so the -= in the undo action
                        // removes exactly this subscription.
                        unhooks.Add(() => target.Click -= handler);
                    }

                    var onItemSelected = method.GetCustomAttribute<InjectOnItemSelected>();
                    if (onItemSelected != null)
                    {
                        var target = (AdapterView)FindView(view, onItemSelected.ResourceId, typeof(AdapterView), type.Name + "." + method.Name);
                        var handler = (EventHandler<AdapterView.ItemSelectedEventArgs>)Delegate.CreateDelegate(typeof(EventHandler<AdapterView.ItemSelectedEventArgs>), parent, method);
                        target.ItemSelected += handler;
                        unhooks.Add(() => target.ItemSelected -= handler);
                    }
                }
            }

            lock (Unhooks)
            {
                // Replaces any earlier entry for this parent, whose undo actions Reset has already
                // run.
                Unhooks[parent] = unhooks;
            }
        }

        public static void Reset(object parent)
        {
            Reset(parent, true);
        }

        private static void Reset(object parent, bool clearViews)
        {
            List<Action> unhooks;
            lock (Unhooks)
            {
                // The entry is taken out under the lock and its actions run outside it; a parent
                // with no entry has nothing to undo.
                if (Unhooks.TryGetValue(parent, out unhooks))
                {
                    Unhooks.Remove(parent);
                }
            }

            if (unhooks != null)
            {
                foreach (var unhook in unhooks)
                {
                    unhook();
                }
            }

            if (!clearViews)
            {
                return;
            }

            // Same hierarchy walk as Inject, setting every [InjectView] member to null.
            for (var type = parent.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(MemberFlags))
                {
                    if (field.GetCustomAttribute<InjectView>() != null)
                    {
                        field.SetValue(parent, null);
                    }
                }

                foreach (var property in type.GetProperties(MemberFlags))
                {
                    // Read-only properties are skipped, while fields are always cleared.
                    if (property.GetCustomAttribute<InjectView>() != null && property.CanWrite)
                    {
                        property.SetValue(parent, null);
                    }
                }
            }
        }

        private static View FindView(View root, int resourceId, Type memberType, string member)
        {
            var found = root.FindViewById(resourceId);
            if (found == null)
            {
                // The id is shown in hex, for example 2131230720 prints as 0x7f080000, together
                // with Type.Member.
                throw new InvalidOperationException("Cheeseknife: no view with id 0x" + resourceId.ToString("x") + " for " + member);
            }

            // IsInstanceOfType accepts subclasses: a Button fits a TextView member, but a TextView
            // found for a Button member throws.
            if (!memberType.IsInstanceOfType(found))
            {
                throw new InvalidCastException("Cheeseknife: view with id 0x" + resourceId.ToString("x") + " is a " + found.GetType().Name + ", " + member + " wants a " + memberType.Name);
            }

            return found;
        }
    }
}
