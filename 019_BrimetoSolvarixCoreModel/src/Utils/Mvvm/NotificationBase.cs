using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Brimeto.Solvarix.Core.Utils.Mvvm
{
    /// <summary>
    /// Base of the view models: raises PropertyChanged for the properties a view binds to.
    /// </summary>
    public class NotificationBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Stores value in field and raises PropertyChanged for the property. Returns false and
        /// raises nothing when the field already holds an equal value.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }
            field = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// A view model wrapping one model object, reached through This. Given null, it wraps a new
    /// empty model.
    /// </summary>
    public class NotificationBase<T> : NotificationBase where T : class, new()
    {
        public T This { get; set; }

        public NotificationBase(T thing = null)
        {
            This = thing ?? new T();
        }

        /// <summary>
        /// A view model stands for its model wherever the model is wanted.
        /// </summary>
        public static implicit operator T(NotificationBase<T> thing)
        {
            return thing.This;
        }
    }
}
