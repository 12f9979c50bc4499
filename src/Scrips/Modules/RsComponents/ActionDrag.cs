/*
 * Callback type for a drag, given its movement as a Vector2.
 */
using UnityEngine;

namespace Assets.Scrips.Modules.RsComponents
{
    public delegate void ActionDrag(Vector2 delta);
}
