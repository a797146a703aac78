using System;

namespace Ralranor.App.Core.Contracts
{
    public interface IAssetsAccess
    {
        Byte[] ReadAssetBytes(String fileName);
    }
}
