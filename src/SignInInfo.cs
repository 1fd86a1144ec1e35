/*
 * Persisted sign-in position and the time of the last sign-in.
 */
using System;

public class SignInInfo : LocalDataBase
{
    public int currSignInIndex;
    public DateTime lastTime;
}
