// Passes the command-line arguments (an optional "--server <url>") to Player.Run, whose result,
// always 0, becomes the exit code.
return Player.Run(args);
