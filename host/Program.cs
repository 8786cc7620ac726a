// Reads one command a line from standard input and writes the game's log and its answers to standard output.
using System;

public static class Program {
    public static void Main() {
        var host = new Host(Console.Out);
        string line;
        while((line = Console.ReadLine()) != null && host.Execute(line)) {
        }
    }
}
