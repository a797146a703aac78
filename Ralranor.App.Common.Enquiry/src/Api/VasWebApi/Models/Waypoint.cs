namespace Ralranor.App.Common.Enquiry.Api.VasWebApi.Models
{
  using System;
  using System.Collections.Generic;
  using Ralranor.App.Module.VasWebApi.WebApi;

  /// <summary>
  /// Waypoint of journey
  /// </summary>
  public class Waypoint : IEquatable<Waypoint>
  {
    /// <summary>
    /// Gets or sets the ident.
    /// </summary>
    /// <value>The ident.</value>
    public string Ident { get; set; }

    /// <summary>
    /// Gets or sets the short name.
    /// </summary>
    /// <value>The short name.</value>
    public string ShortDescription { get; set; }

    /// <summary>
    /// Gets or sets the long name.
    /// </summary>
    /// <value>The long name.</value>
    public string LongDescription { get; set; }

    /// <summary>
    /// Gets or sets the means of transport.
    /// </summary>
    /// <value>The means of transport.</value>
    public string MeansOfTransport { get; set; }

    /// <summary>
    /// Gets or sets the x geo.
    /// </summary>
    /// <value>The x geo.</value>
    public double? XGeo { get; set; }

    /// <summary>
    /// Gets or sets the y geo.
    /// </summary>
    /// <value>The y geo.</value>
    public double? YGeo { get; set; }

    /// <summary>
    /// Gets or sets the idents by namespaces.
    /// </summary>
    /// <value>The idents by namespaces.</value>
    public Dictionary<string, string> IdentsByNamespaces { get; set; }

    /// <summary>
    /// Gets or sets the sub means of transport.
    /// </summary>
    /// <value>The sub means of transport.</value>
    public string SubMeansOfTransport { get; set; }

    public bool Equals(Waypoint other)
    {
      // This goes through operator ==, whose default comparer checks for null before calling back
      // into Equals, so it does not recurse.
      if (other == null)
      {
        return false;
      }

      var dictionaryComparer = new DictionaryComparer<string, string>(null);

      // Strings must match exactly, and coordinates may differ by up to 1e-07. For example,
      // 8.1234567 and 8.12345675 differ by 5e-8 and count as equal.
      return this.Ident == other.Ident &&
        this.ShortDescription == other.ShortDescription &&
        this.LongDescription == other.LongDescription &&
        this.MeansOfTransport == other.MeansOfTransport &&
        this.SubMeansOfTransport == other.SubMeansOfTransport &&
        EqualityHelper.CompareNullableDoubles(this.XGeo, other.XGeo, 1e-07) &&
        EqualityHelper.CompareNullableDoubles(this.YGeo, other.YGeo, 1e-07) &&
        dictionaryComparer.Equals(this.IdentsByNamespaces, other.IdentsByNamespaces);
    }

    public override bool Equals(object obj)
    {
      // A non-Waypoint object becomes null here, so the result is false.
      return this.Equals(obj as Waypoint);
    }

    public override int GetHashCode()
    {
      // Overflow in these multiplications wraps in the default unchecked context instead of
      // throwing.
      var hashCode = 717329303;
      hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.Ident);
      hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.ShortDescription);
      hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.LongDescription);
      hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.MeansOfTransport);
      // Coordinates are compared with a tolerance, so their values cannot feed the hash.
      hashCode = hashCode * -1521134295;
      hashCode = hashCode * -1521134295;
      hashCode = hashCode * -1521134295 + (this.IdentsByNamespaces?.Count ?? 0);
      hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.SubMeansOfTransport);
      return hashCode;
    }

    /// <summary>
    /// The default comparer handles null on either side, and two nulls count as equal.
    /// </summary>
    public static bool operator ==(Waypoint left, Waypoint right)
    {
      return EqualityComparer<Waypoint>.Default.Equals(left, right);
    }

    public static bool operator !=(Waypoint left, Waypoint right)
    {
      // Defined through == so the two operators always agree.
      return !(left == right);
    }
  }
}
