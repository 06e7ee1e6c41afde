/*
 * Enumeration of framework versions, where Unknown is the zero default.
 */
namespace DevExpress.SolriNex.Proxies {
  public enum FrameworkVersion {
    Unknown = 0,
    Version10 = 1,
    Version11 = 2,
    Version20 = 3
  }
}
