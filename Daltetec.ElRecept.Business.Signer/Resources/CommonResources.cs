/*
 * Derives from Common and adds no members of its own.
 */
namespace Daltetec.ElRecept.Business.Signer.Resources
{
    public class CommonResources : Common
    {

    }
}
