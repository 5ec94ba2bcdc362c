typedef int Count;
struct Point { int x; Count y; };
enum Color { Red, Green = 1 << 3 };
int add(int a, int b);
