using System;

namespace Valbeza.Win32 {
  /// <summary>
  /// Bit flags that are combined with OR; each value has a single bit set.
  /// </summary>
  [Flags]
  public enum SendMouseInputFlags {
    Move = 1 /*0x0001*/, // / * Movement occurred.* /

    LeftDown = 2 /*0x0002*/, // / * The left button was pressed.* / 
    LeftUp = 4 /*0x00000004*/, // / * The left button  was released.* / 
    RightDown = 8 /*0x00000008*/, // / * The right button    was pressed.* / 
    RightUp = 0x00000010, // / * The right button    was released.* / 
    MiddleDown = 0x00000020, // / * The middle button was pressed.* / 
    MiddleUp = 0x00000040, // / * The middle button was released.* / 
    XDown = 0x00000080, // / * An X button     was pressed.* / 
    XUp = 0x00000100, // / * An X button     was released.* / 
    /// <summary>
    /// Wheel is 0x0800; the bits 0x0200 and 0x0400 are not defined here.
    /// </summary>
    Wheel = 0x00000800, // / * The wheel button     was   scrolled.* / 
    /// <summary>
    /// Absolute is 0x8000, above VirtualDesk at 0x4000; they can be combined as 0xC000 for absolute
    /// coordinates over the whole desktop.
    /// </summary>
    Absolute = 0x00008000, // / * The dx and dy parameters contain normalized         absolute   coordinates.* / If not set, those parameters contain relative data: the change in position since the last reported position.* 
    VirtualDesk = 0x00004000 // * The dx and dy parameters      contain normalized absolute coordinates       for the entire desktop.* 
  }
}
