namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    /// <summary>
    /// None is 0 and is also the default value.
    /// </summary>
    public enum SortOfPassengers
    {
        None = 0,
        Adult = 1,
        Child = 2,
        Bicycle = 3,
        Animal = 4,
        ChildWithFamily = 5,
        // Names the app (007) uses; aliases share the value of the member they name.
        Passengers = Adult,
        Bike = Bicycle,
    }
}
