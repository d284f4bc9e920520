/* c_test_lib: the native side of CallC, one function for each DllImport in src/Program.cs. */

typedef struct
{
    int x;
    int y;
    int z;
} Coordinate;

int Sum(int a, int b)
{
    return a + b;
}

void Square(int input, int *output)
{
    *output = input * input;
}

void Square2(int *a)
{
    *a = *a * *a;
}

void DoubleElements(int *a, int n)
{
    for (int i = 0; i < n; i++)
        a[i] *= 2;
}

void DoCallback(void (*f)(int), int a)
{
    f(a);
}

int DoComplexCallback(int (*f)(int, int), int a, int b)
{
    return f(a, b);
}

void AddCoordinates(Coordinate a, Coordinate b, Coordinate *c)
{
    c->x = a.x + b.x;
    c->y = a.y + b.y;
    c->z = a.z + b.z;
}

static void ReverseBytes(char *start, char *end)
{
    while (start < --end)
    {
        char t = *start;
        *start++ = *end;
        *end = t;
    }
}

/* The text is UTF-8: each character's bytes are reversed first, so that reversing the whole
   string puts them back in order. */
void Reverse(char *s)
{
    char *p = s;
    while (*p)
    {
        char *start = p++;
        while ((*p & 0xC0) == 0x80)
            p++;
        ReverseBytes(start, p);
    }
    ReverseBytes(s, p);
}

/* Fails with E_FAIL; the PreserveSig = false declaration turns it into a managed exception. */
int BeCareful(void)
{
    return (int)0x80004005;
}
