/*
 * Base for screens and dialogs. It resolves the presenter and the resource cache from the app at
 * construction, and gives each instance a sequential Identifier from one counter shared by all
 * view model types. Presenter calls NotifyPresentation, NotifyPresentationCompletedAsync and
 * NotifyDismissAsync around presentation and dismissal, and these forward to virtual On methods
 * whose defaults do nothing or allow dismissal. Json.NET writes the object's state to JSON and
 * reads it back onto the same instance.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Core.Architecture
{
    using Ralranor.App.Core.Extensions;

    public abstract class ViewModel : MonitoredObject, IViewModel
    {
        private static readonly object Sync = new object();

        private static long _count;

        protected ViewModel(ICoreApp coreApp)
        {
            this.CoreApp = coreApp;
            this.Presenter = coreApp.GetService<IPresenter>();
            this.ResourcesCacheService = coreApp.GetService<IResourcesCacheService>();
            
            // The first instance gets 0, the next 1, and so on; Presenter matches dialogs by this
            // value.
            this.Identifier = NextIdentifier;
            // Defaults to the full type name, namespace included.
            this.TestAutomationId = this.GetType().ToString();
        }

        public ICoreApp CoreApp { get; }

        public IPresenter Presenter { get; }

        public IResourcesCacheService ResourcesCacheService { get; }

        public virtual bool IsUserDismissable { get; } = true;

        public long Identifier { get; }

        public object Tag { get; set; }

        public string Title { get { return this.Get<string>(); } set { this.Set(value); } }

        public virtual string TestAutomationId { get; set; }

        /// <summary>
        /// Replace removes every occurrence, so LoginViewModel gives Login and a type named
        /// ViewModelListViewModel gives List.
        /// </summary>
        public virtual string Name => this.GetType().Name.Replace("ViewModel", "");

        public virtual IEnumerable<IViewModel> SubViewModels { get; protected set; }

        public virtual IViewModel ActiveSubViewModel { get; protected set; }

        public string GetResString(ITextResource resEnum)
        {
            return this.ResourcesCacheService.GetResString(resEnum);
        }
        
        public async Task<bool> NotifyDismissAsync()
        {
            // The default override returns true. A subclass that returns false vetoes the
            // dismissal, and DismissDialogAsync then stops and returns false.
            var viewModelIsDismissed = await this.OnNotifyDismissAsync();

            if (viewModelIsDismissed)
            {
                return true;
            }

            return false;
        }

        public void InitializeFromJson(string json)
        {
            // Copies the JSON values onto this existing instance rather than creating a new one.
            JsonConvert.PopulateObject(json, this);
        }

        public void NotifyPresentation()
        {
            this.OnNotifyPresentation();
        }

        public Task NotifyPresentationCompletedAsync()
        {
            return this.OnNotifyPresentationCompletedAsync();
        }

        public string SerializeToJson()
        {
            return JsonConvert.SerializeObject(this);
        }

        public override int GetHashCode()
        {
            // The hash comes from Identifier alone; Equals stays reference equality.
            return this.Identifier.GetHashCode();
        }

        protected virtual Task<bool> OnNotifyDismissAsync()
        {
            return Task.FromResult(true);
        }

        protected virtual void OnNotifyPresentation()
        {
        }

        protected virtual Task OnNotifyPresentationCompletedAsync()
        {
            return Task.FromResult(true);
        }
        
        private static long NextIdentifier
        {
            get
            {
                lock (Sync)
                {
                    // Post-increment returns the old value; the lock stops two constructors
                    // running at once from getting the same number.
                    return _count++;
                }
            }
        }
        
    }

    public class ViewTrackingEventArgs : EventArgs
    {
        public ViewTrackingEventArgs(string trackingPath)
        {
            this.TrackingPath = trackingPath;
        }

        public string TrackingPath { get; }
    }
}
