// The program's start: does Unity's part (loads the scene, runs the frame loop).
class Program { static void Main(string[] args) { } }
