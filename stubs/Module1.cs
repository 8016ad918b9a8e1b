// Stand-in for the program's hidden-string decoder: it decodes nothing and returns its text unchanged.
public static class Module1
{
    public static string SERT(string text, int key) => text;
}
