using Xunit;

// 语言切换改变共享的资源区域，测试不并行
[assembly: CollectionBehavior(DisableTestParallelization = true)]
