/*
 * Keeps the player's inventory as one static list of item names shared across the game. Duplicates
 * count as separate items, and lookups compare names exactly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static DebugScript;

public static class inventory_player_manager
{
  static List<string> lsInventory = new List<string>();

  public static bool HasItem(string psItem)
  {
    foreach (string one in lsInventory)
    {
      if (psItem == one)
        return true;
    }
    return false;
  }
  
  public static int HasHowMany(string psItem)
  {
    int count = 0;
    foreach (string one in lsInventory)
    {
      if (psItem == one)
        count++;
    }
    return count;
  }

  public static void AddItem(string psItem)
  {
    lsInventory.Add(psItem);
  }

  public static void RemoveItem(string psItem)
  {
    foreach (string one in lsInventory)
    {
      if (psItem == one)
      {
        // Only the first matching entry is removed. The break also leaves the loop before the
        // changed list is enumerated again, which would throw.
        lsInventory.Remove(one);
        break;
      }
    }
  }

  public static void ListItems()
  {
    foreach (string one in lsInventory)
    {
      DebugConsole.Print(one + "\n");
    }
  }
  
  public static void UseItem(string psItem)
  {
    switch (psItem)
    {
      case "Key":
        // Range(0, 6) gives 0 to 5, so a key breaks on one use in six.
        int roll = UnityEngine.Random.Range(0, 6);
        if (roll == 1)
        {
          DebugConsole.Print("Shit, the key broke.");
          RemoveItem("Key");
        }
      break;
    }
  }
}
