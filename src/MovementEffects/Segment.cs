/*
 * Names four update phases, from Update through FixedUpdate and LateUpdate to SlowUpdate.
 */
namespace MovementEffects
{
    public enum Segment
    {
        Update,
        FixedUpdate,
        LateUpdate,
        SlowUpdate
    }
}
