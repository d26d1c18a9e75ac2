// Stand-in for the app store that Purchaser asks for past purchases: it answers that nothing was
// bought. Only a test's own call puts a product id in bought.
using System;
using System.Collections.Generic;

public static class AppStore
{
    public static readonly HashSet<string> bought = new HashSet<string>();

    public static string[] RestoreTransactions()
    {
        Console.WriteLine("[store] restore: " + string.Join(", ", bought));
        return new List<string>(bought).ToArray();
    }
}
