/*
 * Presenter contract: created under a parent transform with a model, toggled by Enable and
 * Disable.
 */
using UnityEngine;

namespace Assets.Libs.Core.Interface
{
    public interface IPresenter
    {
        bool isAlive { get; set; }
        void Create(Transform parentIn, IModel modelIn);
        void Dispose();
        void Enable();
        void Disable();
    }
}
