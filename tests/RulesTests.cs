/*
 * Checks that DMGlobalFunctions.GetModifiedNumberText inserts a comma every three digits, so
 * 1234567 becomes 1,234,567.
 */
using Xunit;

public class RulesTests
{
    [Fact]
    public void NumbersAreGroupedByThousands()
    {
        Assert.Equal("999", DMGlobalFunctions.GetModifiedNumberText(999));
        Assert.Equal("1,000", DMGlobalFunctions.GetModifiedNumberText(1000));
        Assert.Equal("20,050", DMGlobalFunctions.GetModifiedNumberText(20050));
        Assert.Equal("1,234,567", DMGlobalFunctions.GetModifiedNumberText(1234567));
    }
}
