/*
 * Keeps the list of rooms and which one is current. AddIfAbsent is the only code that sets the
 * current room. It adds the room if the list lacks it, comparing by reference since Room keeps the
 * default equality, and makes the room current either way.
 */
namespace Rendering;

using Cameras;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;

[DefaultMember("Item")]
internal sealed class RoomList : CollectionBase
{
    private Room currentRoom;

    [SpecialName]
    public Room GetRoom(int index)
    {
        return (Room) base.List[index];
    }

    [SpecialName]
    public void SetRoom(int index, Room value)
    {
        base.List[index] = value;
    }

    [SpecialName]
    public Room GetCurrentRoom()
    {
        return this.currentRoom;
    }

    /// <summary>
    /// The name the showroom and the board collection call the current room by.
    /// </summary>
    public Room CurrentRoom() => this.GetCurrentRoom();

    public void AddRoom(Room room)
    {
        base.List.Add(room);
    }

    public void RemoveRoom(Room room)
    {
        // The current room is left as it is, even when it is the one removed.
        base.List.Remove(room);
    }

    public bool ContainsRoom(Room room)
    {
        return base.List.Contains(room);
    }

    public void AddIfAbsent(Room room)
    {
        if (!this.ContainsRoom(room))
        {
            this.AddRoom(room);
        }
        this.currentRoom = room;
    }
}
