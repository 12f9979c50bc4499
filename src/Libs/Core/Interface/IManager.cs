/*
 * Lifecycle contract for managers: Create, repeated Update, then Dispose.
 */
namespace Assets.Libs.Core.Interface
{
    public interface IManager
    {
        void Create();
        void Update();
        void Dispose();
    }
}
