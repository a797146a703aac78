/*
 * Hook that receives the IIocContainer to wire its dependencies against.
 */
namespace Ralranor.App.Core.Contracts
{
    public interface IDependencyResolver
    {
        void ResolveDependencies(IIocContainer iocContainer);
    }
}
