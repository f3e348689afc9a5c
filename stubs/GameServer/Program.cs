// Stand-in for the game's login and game servers (not a game server): replies from a file.
class Program { static void Main(string[] args) { } }
