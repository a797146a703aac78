/*
 * Abstract base for favourite models, giving each one a Guid identifier.
 */
using System;

namespace Ralranor.App.Common.Enquiry.Models
{
    public abstract class BaseFavouriteModel
    {
        public Guid Id { get; set; }
    }
}
