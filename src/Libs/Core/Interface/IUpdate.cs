/*
 * Single-method contract for objects that a caller updates.
 */
namespace Assets.Libs.Core.Interface
{
    public interface IUpdate
    {
        void Update();
    }
}
