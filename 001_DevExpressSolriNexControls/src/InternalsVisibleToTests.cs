// The tests reach the library's internal printing pieces (tree list print info, tree node bricks).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("nDVDControl.Tests")]
