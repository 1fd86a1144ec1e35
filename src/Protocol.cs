/*
 * Integer codes for connection events: connect, refused, exception and disconnect.
 */
using System;


public class Protocol
{
    public const int Connect = 1;
    public const int Refused = 2;
    public const int Exception = 3;
    public const int Disconnect = 4;
}
