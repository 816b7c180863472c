using Xunit;
public class TmpTest { [Fact] public void A() { Assert.Equal(2, 1+1); } }
