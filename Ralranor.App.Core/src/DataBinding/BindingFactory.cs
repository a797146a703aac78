/*
 * Turns one declaration string into a ready binding. It splits the string into colon-separated
 * parts, parses the first part as a BindingType, and picks the binding class from that type. It
 * resolves that class from the service provider, fills in the declaration, view and parameters,
 * and calls Initialize last. The returned binding is not yet attached to any model, so the caller
 * must still call Bind.
 */
using System;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Ralranor.App.Core.DataBinding.Bindings;

namespace Ralranor.App.Core.DataBinding
{
    /// <summary>
    /// Parses "Type:ViewPart:ModelPath[:BindingModelPath]" (Type one of BindingType) into an
    /// initialized binding on the given view.
    /// </summary>
    public class BindingFactory : IBindingFactory
    {
        private readonly IServiceProvider _serviceProvider;

        public BindingFactory(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public Binding CreateBinding(string rawDeclaration, object view)
        {
            // A null declaration throws NullReferenceException here, before the format check runs.
            var declaration = rawDeclaration.Trim();
            // Every colon splits, so no part can contain one. For example, " TwoWay : Text :
            // User.Name " becomes ["TwoWay","Text","User.Name"].
            var parts = declaration.Split(':').Select(part => part.Trim()).ToArray();
            // Enum.TryParse is case-sensitive here, so "oneway" fails, while a numeric string
            // naming a defined value passes. Fewer than three parts also throws.
            if (parts.Length < 3 || !Enum.TryParse(parts[0], out BindingType bindingType))
            {
                throw new ArgumentException("Invalid binding declaration: " + rawDeclaration);
            }

            Binding binding;
            switch (bindingType)
            {
                case BindingType.TwoWay:
                case BindingType.OneWay:
                    var nWayBinding = _serviceProvider.GetRequiredService<NWayBinding>();
                    nWayBinding.IsTwoWay = bindingType == BindingType.TwoWay;
                    binding = nWayBinding;
                    break;
                case BindingType.Command:
                    binding = _serviceProvider.GetRequiredService<CommandBinding>();
                    break;
                // Every other BindingType, DataSource included, gets a DataSourceBinding.
                default:
                    binding = _serviceProvider.GetRequiredService<DataSourceBinding>();
                    break;
            }

            // These assignments must come before Initialize, because the subclasses' Initialize
            // reads View, Parameter1 and Parameter2.
            binding.Declaration = declaration;
            binding.BindingType = bindingType;
            binding.View = view;
            binding.Parameter1 = parts[1];
            binding.Parameter2 = parts[2];
            // A fourth part is optional and becomes an empty string when absent. Parts after the
            // fourth are ignored.
            binding.Parameter3 = parts.Length > 3 ? parts[3] : string.Empty;
            binding.Initialize();
            return binding;
        }

        /// <summary>
        /// Each key is a declaration and each value is its view. One invalid entry throws and
        /// aborts the whole array.
        /// </summary>
        public Binding[] CreateBindings(BindingsCollection rawBindings)
        {
            return rawBindings.Select(entry => CreateBinding(entry.Key, entry.Value)).ToArray();
        }
    }
}
