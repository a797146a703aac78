/*
 * Base for objects that raise INotifyPropertyChanged from a dictionary-backed property store.
 * Property accessors call Get and Set, and CallerMemberName supplies the property's own name as
 * the key; Set stores the value and raises PropertyChanged only when it differs.
 * AddPropertyListener registers one action per property name. The event's built-in first handler
 * runs that action whenever a change is raised for the name, before any handler subscribed later.
 * Helpers raise changes for several names, clamp a value into a range, and create a value lazily
 * on first read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Ralranor.App.Core.BaseClasses
{
    public abstract class MonitoredObject : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object> _propertyBackingDictionary = new Dictionary<string, object>();

        private readonly Dictionary<string, Action> _propertyChangedActions = new Dictionary<string, Action>();

        /// <summary>
        /// Starting with this handler keeps the event non-null, so OnPropertyChanged can invoke it
        /// directly, and puts registered actions ahead of outside subscribers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (sender, e) => NotfiyPropertyChangedListeners(sender, e.PropertyName);

        public void AddPropertyListener<TViewModelPropertyType>(
            string propertyName,
            Func<TViewModelPropertyType> getViewModelValue,
            Action<TViewModelPropertyType> updateAction)
        {
            // Replaces any action already registered for this name; this overload reads the value
            // through the supplied getter.
            this._propertyChangedActions[propertyName] = () =>
                {
                    var viewModelValue = getViewModelValue();
                    updateAction(viewModelValue);
                };
        }

        public void AddPropertyListener<TViewModelPropertyType>(
            string propertyName,
            Action<TViewModelPropertyType> updateAction)
        {
            this._propertyChangedActions[propertyName] = () =>
            {
                object val;
                // Reads the stored value and does nothing if the property was never set; a stored
                // value of another type makes the cast throw.
                if (this._propertyBackingDictionary.TryGetValue(propertyName, out val))
                {
                    updateAction((TViewModelPropertyType)val);
                }
            };
        }

        public void TriggerChangeEventsForPropertiesWithValues()
        {
            // The keys include properties set to null, so those are announced too; properties
            // never set are not.
            foreach (var key in _propertyBackingDictionary.Keys)
            {
                OnPropertyChanged(key);
            }
        }

        protected T Get<T>([CallerMemberName] string propertyName = null)
        {
            if (propertyName == null)
            {
                return default(T);
            }

            object value;
            if (!this._propertyBackingDictionary.TryGetValue(propertyName, out value))
            {
                return default(T);
            }

            return (T)value;
        }

        protected T GetOrCreate<T>(Func<T> factoryMethod, [CallerMemberName] string propertyName = null)
        {
            if (propertyName == null)
            {
                return default(T);
            }

            var val = this.Get<T>(propertyName);
            // For a non-nullable value type val is never null, so the factory never runs and the
            // default is returned without being stored.
            if (val == null && factoryMethod != null)
            {
                val = factoryMethod();
                this.Set(val, propertyName);
            }

            return val;
        }

        protected void OnManyPropertiesChanged(params string[] properties)
        {
            // A null array is treated as empty; each name is raised with the explicit change args.
            var propertiesToSet = properties ?? new string[0];
            foreach (var prop in propertiesToSet)
            {
                OnPropertyChangedExplicit(prop);
            }
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChangedExplicit(string propertyName = null)
        {
            PropertyChanged(this, new PropertyExplicitlyChangedEventArgs(propertyName));
        }

        protected bool Set<T>(T newValue, [CallerMemberName] string propertyName = null)
        {
            if (propertyName == null)
            {
                throw new ArgumentNullException(nameof(propertyName));
            }

            var oldVal = this.Get<T>(propertyName);

            // Use these weird ifs to handle the cases where one of the two values is null.
            if ((oldVal != null && newValue != null && oldVal.Equals(newValue)) || object.Equals(oldVal, newValue))
            {
                // Unchanged values, including null replaced by null, return false without storing
                // or raising anything.
                return false;
            }

            this._propertyBackingDictionary[propertyName] = newValue;
            // The value is stored before the event, so handlers and the registered listener read
            // the new value.
            OnPropertyChanged(propertyName);

            return true;
        }

        /// <summary>
        /// Extra names get plain change args and are raised only when the main value changed.
        /// Because propertyName comes before the params array, a caller passing extra names must
        /// pass propertyName explicitly, or the first extra name binds to it.
        /// </summary>
        protected void SetAndNotifyMany<T>(T newValue, [CallerMemberName] string propertyName = null, params string[] propertyNamesToNotify)
        {
            // Try setting the value, if it's different than the old value then notify all the other properties related to this model of the change as well.
            if (this.Set(newValue, propertyName))
            {
                var properties = propertyNamesToNotify ?? new string[0];
                foreach (var prop in properties)
                {
                    OnPropertyChanged(prop);
                }
            }
        }

        protected void SetMinMax<T>(T value, T min, T max, [CallerMemberName] string propertyName = null)
            where T : IComparable
        {
            // Throws only when max.CompareTo(min) returns -1. Values are then clamped inclusively:
            // with min 0 and max 10, 15 becomes 10, -3 becomes 0, and 5 is stored unchanged.
            if (max.CompareTo(min) == -1)
            {
                throw new Exception("Error in Range Check Max cannot be smaller than min.");
            }

            if (value.CompareTo(max) > -1)
            {
                value = max;
            }
            else if (value.CompareTo(min) <= 0)
            {
                value = min;
            }

            this.Set(value, propertyName);
        }

        private static void NotfiyPropertyChangedListeners(object sender, string propertyName)
        {
            // If any one cares about this value being changed then notify them
            var monitorObject = sender as MonitoredObject;
            Action action;
            // Both plain and explicit change args reach this handler; a null name or a sender that
            // is not a MonitoredObject runs nothing.
            if (monitorObject != null && propertyName != null && monitorObject._propertyChangedActions.TryGetValue(propertyName, out action))
            {
                action();
            }
        }
    }
}
