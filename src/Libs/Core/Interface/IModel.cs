/*
 * Lifecycle contract for models, with only creation and disposal.
 */
namespace Assets.Libs.Core.Interface
{
    public interface IModel
    {
        void Create();
        void Dispose();
    }
}
