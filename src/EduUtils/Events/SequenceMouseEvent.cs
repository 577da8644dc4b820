/*
 * Mouse events that hand their handlers the clicked object's SimpleSpriteSequence.
 */
using EduUtils.Visual;

namespace EduUtils.Events
{
    public class SequenceMouseEvent : GenericMouseEvent<SimpleSpriteSequence>
    {
    }
}
