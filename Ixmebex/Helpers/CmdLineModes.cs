namespace Ixmebex.Helpers
{
  /// <summary>
  /// The /uiMode values CmdLineParser reads.
  /// </summary>
  public enum UIMode
  {
    Minimal,
    Console,
    Form
  }

  /// <summary>
  /// The /processes values CmdLineParser reads.
  /// </summary>
  public enum ProcessesUsed
  {
    Minimum,
    Maximum
  }
}
