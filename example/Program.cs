/*
 * Prints the serial number that CheckInfo computes for each command-line argument.
 */
using System;
using SoftWareInfo;

foreach (String text in args)
{
    Console.WriteLine(new CheckInfo().GetSerialNumber(text));
}
