// Types that the proxies tests read back from this test assembly through a separate domain.
namespace Tests.Proxies.Sample {
	public class Outer {
		public int Count;
		public string Title { get; set; }
		public void Swap(ref int value) {
		}
		public class Inner {
		}
	}
}
namespace Tests.Proxies.Sample.Child.Deep {
	public class Leaf {
	}
}
namespace Tests.Proxies.SampleSibling {
	public class Other {
	}
}
