namespace Ralranor.App.Module.Ticketing.Contracts.Status
{
    /// <summary>
    /// Values are not in declaration order; DevelopmentInternal is 3 and Development is 0.
    /// </summary>
    public enum BackgroundSystemType
    {
        DevelopmentInternal = 3,
        Development = 0,
        TestSystem = 1,
        Production = 2,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        DevelopStage = Development, Integration = Development, UserAcceptanceTest = TestSystem, Testing = TestSystem, Local = DevelopmentInternal, Ralranor = DevelopmentInternal, Classic = 100, Switzerland, Unknown,
        // Names the ticketing app (036) uses; aliases share the value of the member they name.
        MockedData = DevelopmentInternal, LiveIntern = Development, LiveExtern = TestSystem, LiveNew = Production,
        // Names the target system switch of the about screen (007) offers: the mocked data, and the
        // development and test systems, which the ticketing service (034, 036) switches to.
        Mockups = MockedData, Abdv = Development, SpexCar = TestSystem,
        // Names the brand's sign-on addresses (005) are chosen by.
        None = Unknown,
        DevSystem = Development,
        ProdSystem = Production,
        // The background systems the Norravia Android head (006) picks a Google Pay merchant by, one for each
        // system the web API's target converts to (034): the development ones share a merchant, test and
        // production the other.
        Vdv = DevelopmentInternal, MelravexBawu = Development, Vag = TestSystem, Vastag = Production,
    }
}
