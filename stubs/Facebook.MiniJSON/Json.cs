// Stand-in for Facebook.MiniJSON: StatsController names the namespace and calls nothing in it.
namespace Facebook.MiniJSON {
    public static class Json {
    }
}
