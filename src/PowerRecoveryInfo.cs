/*
 * Persisted start time of the current power recovery.
 */
using System;

public class PowerRecoveryInfo : LocalDataBase
{
    public DateTime beginRecoveryTime;
}
