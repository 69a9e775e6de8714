/* Stand-in of the Fluent solver program's entry points that its ACT add-in (083) imports from the program itself
 * (`__Internal` on Linux, cx1820.exe on Windows): CX_Message, CX_Interpret_String and init_subr. The solver is not
 * rebuilt: this is a small Scheme interpreter for the forms the add-in, act.scm and the extensions' scripts send.
 * It knows numbers, strings, symbols, booleans and lists; quote, if, define, set!, lambda, let, begin, and, or,
 * the-environment; arithmetic and comparisons, list and string procedures, display; load-file; the case's rp
 * variables (rp-var-define, rpgetvar, rpsetvar); the text interface (ti-menu-load-string: menu commands
 * file/read-case, file/write-case, define/models/energy?, and Scheme expressions); and cases (read-case and
 * write-case: a case file holds the rp variables as one Scheme list; writing runs the subr %act-on-write-case
 * first, reading runs %act-on-read-case after); UDF libraries (%open-udf-library: a library is a folder holding
 * its compiled functions, libudf.so, which is checked and the library kept as opened; update-user-function-list-cache
 * answers the libraries opened: the stand-in lists no functions in them). Each object is laid out as the add-in
 * decodes it on Linux: the value in the first 16 bytes (a pair's two pointers, a double, a 64-bit integer), the type
 * tag as a 32-bit value at byte 20, a string's or symbol's text from byte 24; the empty list is the null pointer. A
 * procedure given too few arguments is an error like any other. An error is printed as "Error: ..." and the
 * string's answer is #f. Nothing is ever freed. Loaded into the global scope of the process (the solver's program)
 * before the add-in, so that `__Internal` finds these symbols. CX_Console, the solver's console, interprets a typed
 * line and prints its value. */
#include <setjmp.h>
#include <stdarg.h>
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define EXPORT __attribute__((visibility("default")))

enum { T_TRUE = 1, T_PAIR = 2, T_STRING = 3, T_FLONUM = 4, T_FIXNUM = 5, T_SYMBOL = 7, T_PRIM = 8, T_CLOSURE = 9,
       T_SUBR = 10, T_FALSE = 31 };

typedef struct obj obj;
typedef obj *(*prim_fn)(obj *args);
typedef obj *(*subr_fn)(void);

struct obj {
    union { struct { obj *car, *cdr; } p; double num; int64_t fix; prim_fn prim; subr_fn subr; } u;
    int32_t kind; /* a subr's type, as init_subr is given it */
    int32_t tag;
    char text[];
};
_Static_assert(offsetof(obj, tag) == 20 && offsetof(obj, text) == 24, "the layout the add-in decodes");

static obj *TRUE_, *FALSE_, *symbols, *global, *rpvars;
static jmp_buf *on_error;

static obj *make(int tag, size_t text)
{
    obj *o = calloc(1, sizeof(obj) + text);
    o->tag = tag;
    return o;
}

static obj *cons(obj *car, obj *cdr)
{
    obj *o = make(T_PAIR, 0);
    o->u.p.car = car;
    o->u.p.cdr = cdr;
    return o;
}

static obj *pair(obj *x);
#define car(x) (pair(x)->u.p.car)
#define cdr(x) (pair(x)->u.p.cdr)
#define is(x, t) ((x) && (x)->tag == (t))

static obj *string_n(const char *s, size_t n, int tag)
{
    obj *o = make(tag, n + 1);
    memcpy(o->text, s, n);
    return o;
}

static obj *string(const char *s) { return string_n(s, strlen(s), T_STRING); }

static obj *intern(const char *s, size_t n)
{
    for (obj *l = symbols; l; l = cdr(l))
        if (strlen(car(l)->text) == n && strncmp(car(l)->text, s, n) == 0) return car(l);
    obj *sym = string_n(s, n, T_SYMBOL);
    symbols = cons(sym, symbols);
    return sym;
}

static obj *sym(const char *s) { return intern(s, strlen(s)); }

static obj *number(double d)
{
    obj *o;
    if (d == (double)(int64_t)d) { o = make(T_FIXNUM, 0); o->u.fix = (int64_t)d; }
    else { o = make(T_FLONUM, 0); o->u.num = d; }
    return o;
}

static obj *boolean(int b) { return b ? TRUE_ : FALSE_; }

EXPORT void CX_Message(const char *msg)
{
    fputs(msg, stdout);
    fflush(stdout);
}

static void error(const char *format, ...)
{
    char text[512];
    va_list args;
    va_start(args, format);
    vsnprintf(text, sizeof text, format, args);
    va_end(args);
    printf("Error: %s\n", text);
    fflush(stdout);
    longjmp(*on_error, 1);
}

/* A part of the empty list is asked for where a procedure or form is given too few arguments. */
static obj *pair(obj *x)
{
    if (!x) error("too few arguments");
    return x;
}

/* ---- reading ---- */

typedef struct { const char *s; } reader;

static void skip(reader *r)
{
    for (;;) {
        while (*r->s == ' ' || *r->s == '\t' || *r->s == '\n' || *r->s == '\r') r->s++;
        if (*r->s != ';') return;
        while (*r->s && *r->s != '\n') r->s++;
    }
}

static int delimiter(char c) { return !c || strchr(" \t\r\n()\";'", c) != NULL; }

static obj *read_form(reader *r);

static obj *read_list(reader *r)
{
    skip(r);
    if (!*r->s) error("unbalanced parentheses");
    if (*r->s == ')') { r->s++; return NULL; }
    if (*r->s == '.' && delimiter(r->s[1])) {
        r->s++;
        obj *last = read_form(r);
        skip(r);
        if (*r->s != ')') error("bad dotted list");
        r->s++;
        return last;
    }
    obj *first = read_form(r);
    return cons(first, read_list(r));
}

static obj *read_form(reader *r)
{
    skip(r);
    char c = *r->s;
    if (!c) error("unexpected end of input");
    if (c == '(') { r->s++; return read_list(r); }
    if (c == ')') error("unexpected ')'");
    if (c == '\'') { r->s++; return cons(sym("quote"), cons(read_form(r), NULL)); }
    if (c == '"') {
        char *text = malloc(strlen(r->s) + 1);
        size_t n = 0;
        for (r->s++; *r->s != '"'; r->s++) {
            if (!*r->s) error("unterminated string");
            if (*r->s == '\\' && r->s[1]) { r->s++; text[n++] = *r->s == 'n' ? '\n' : *r->s; }
            else text[n++] = *r->s;
        }
        r->s++;
        return string_n(text, n, T_STRING);
    }
    const char *start = r->s;
    while (!delimiter(*r->s)) r->s++;
    size_t n = r->s - start;
    if (n == 2 && start[0] == '#' && (start[1] == 't' || start[1] == 'f')) return boolean(start[1] == 't');
    char word[64], *end;
    if (n < sizeof word) {
        memcpy(word, start, n);
        word[n] = 0;
        double d = strtod(word, &end);
        if (*end == 0 && end != word && strcmp(word, "+") && strcmp(word, "-")) {
            if (strpbrk(word, ".eE")) { obj *o = make(T_FLONUM, 0); o->u.num = d; return o; }
            return number(d);
        }
    }
    return intern(start, n);
}

/* ---- printing ---- */

static void write_form(obj *x, FILE *out)
{
    if (!x) { fputs("()", out); return; }
    switch (x->tag) {
    case T_TRUE: fputs("#t", out); break;
    case T_FALSE: fputs("#f", out); break;
    case T_FIXNUM: fprintf(out, "%lld", (long long)x->u.fix); break;
    case T_FLONUM: { /* a real is written as one, an integral one too (5.), so it is read back as a real */
        char text[32];
        snprintf(text, sizeof text, "%.17g", x->u.num);
        fputs(text, out); if (!strpbrk(text, ".en")) fputc('.', out); break;
    }
    case T_SYMBOL: fputs(x->text, out); break;
    case T_STRING:
        fputc('"', out);
        for (const char *c = x->text; *c; c++) { if (*c == '"' || *c == '\\') fputc('\\', out); fputc(*c, out); }
        fputc('"', out);
        break;
    case T_PAIR:
        fputc('(', out);
        for (;;) {
            write_form(car(x), out);
            x = cdr(x);
            if (!x) break;
            if (!is(x, T_PAIR)) { fputs(" . ", out); write_form(x, out); break; }
            fputc(' ', out);
        }
        fputc(')', out);
        break;
    default: fputs("#[procedure]", out);
    }
}

/* ---- evaluation: an environment is a list of frames, a frame a pair whose car is its list of bindings ---- */

static obj *binding(obj *env, obj *name)
{
    for (; env; env = cdr(env))
        for (obj *b = car(car(env)); b; b = cdr(b))
            if (car(car(b)) == name) return car(b);
    return NULL;
}

static void define(obj *env, obj *name, obj *value)
{
    obj *b = NULL;
    for (obj *l = car(car(env)); l; l = cdr(l))
        if (car(car(l)) == name) b = car(l);
    if (b) cdr(b) = value;
    else car(car(env)) = cons(cons(name, value), car(car(env)));
}

static obj *eval(obj *x, obj *env);

static obj *body(obj *forms, obj *env)
{
    obj *value = NULL;
    for (; forms; forms = cdr(forms)) value = eval(car(forms), env);
    return value;
}

static obj *apply(obj *f, obj *args)
{
    if (is(f, T_PRIM)) return f->u.prim(args);
    if (is(f, T_SUBR)) return f->u.subr();
    if (!is(f, T_CLOSURE)) error("invalid function");
    obj *frame = cons(NULL, NULL), *env = cons(frame, cdr(f));
    obj *params = car(car(f));
    for (; is(params, T_PAIR); params = cdr(params), args = args ? cdr(args) : NULL) {
        if (!args) error("too few arguments");
        define(env, car(params), car(args));
    }
    if (params) define(env, params, args);
    else if (args) error("too many arguments");
    return body(cdr(car(f)), env);
}

static obj *eval(obj *x, obj *env)
{
    if (!x) return NULL;
    if (x->tag == T_SYMBOL) {
        obj *b = binding(env, x);
        if (!b) error("eval: unbound variable %s", x->text);
        return cdr(b);
    }
    if (x->tag != T_PAIR) return x;
    obj *op = car(x), *args = cdr(x);
    if (op == sym("quote")) return car(args);
    if (op == sym("the-environment")) return env;
    if (op == sym("if")) {
        if (eval(car(args), env) != FALSE_) return eval(car(cdr(args)), env);
        return cdr(cdr(args)) ? eval(car(cdr(cdr(args))), env) : NULL;
    }
    if (op == sym("define") || op == sym("set!")) {
        obj *name = car(args), *value;
        if (is(name, T_PAIR)) {
            value = make(T_CLOSURE, 0);
            car(value) = cons(cdr(name), cdr(args));
            cdr(value) = env;
            name = car(name);
        } else value = eval(car(cdr(args)), env);
        if (!is(name, T_SYMBOL)) error("%s: bad name", car(x)->text);
        if (op == sym("define")) define(env, name, value);
        else {
            obj *b = binding(env, name);
            if (!b) error("set!: unbound variable %s", name->text);
            cdr(b) = value;
        }
        return name;
    }
    if (op == sym("lambda")) {
        obj *f = make(T_CLOSURE, 0);
        car(f) = args;
        cdr(f) = env;
        return f;
    }
    if (op == sym("let")) {
        obj *frame = cons(NULL, NULL), *inner = cons(frame, env);
        for (obj *b = car(args); b; b = cdr(b)) define(inner, car(car(b)), eval(car(cdr(car(b))), env));
        return body(cdr(args), inner);
    }
    if (op == sym("begin")) return body(args, env);
    if (op == sym("and") || op == sym("or")) {
        obj *value = boolean(op == sym("and"));
        for (; args; args = cdr(args)) {
            value = eval(car(args), env);
            if ((value == FALSE_) == (op == sym("and"))) break;
        }
        return value;
    }
    obj *f = eval(op, env), *values = NULL, **tail = &values;
    for (; args; args = cdr(args)) { *tail = cons(eval(car(args), env), NULL); tail = &cdr(*tail); }
    return apply(f, values);
}

/* ---- procedures ---- */

static double num(obj *x)
{
    if (is(x, T_FIXNUM)) return (double)x->u.fix;
    if (is(x, T_FLONUM)) return x->u.num;
    error("not a number");
    return 0;
}

static obj *arith(obj *args, char op)
{
    int flo = 0;
    for (obj *l = args; l; l = cdr(l)) { num(car(l)); flo |= is(car(l), T_FLONUM); }
    double value = op == '*' || op == '/' ? 1 : 0;
    if (args && cdr(args) && (op == '-' || op == '/')) { value = num(car(args)); args = cdr(args); }
    for (; args; args = cdr(args)) {
        double d = num(car(args));
        if (op == '/' && d == 0) error("/: division by zero");
        value = op == '+' ? value + d : op == '-' ? value - d : op == '*' ? value * d : value / d;
    }
    if (flo) { obj *o = make(T_FLONUM, 0); o->u.num = value; return o; }
    return number(value);
}

static obj *p_add(obj *a) { return arith(a, '+'); }
static obj *p_sub(obj *a) { return arith(a, '-'); }
static obj *p_mul(obj *a) { return arith(a, '*'); }
static obj *p_div(obj *a) { return arith(a, '/'); }

static obj *compare(obj *a, int op)
{
    for (; a && cdr(a); a = cdr(a)) {
        double x = num(car(a)), y = num(car(cdr(a)));
        if (!(op == '=' ? x == y : op == '<' ? x < y : x > y)) return FALSE_;
    }
    return TRUE_;
}

static obj *p_eq(obj *a) { return compare(a, '='); }
static obj *p_lt(obj *a) { return compare(a, '<'); }
static obj *p_gt(obj *a) { return compare(a, '>'); }
static obj *p_list(obj *a) { return a; }
static obj *p_cons(obj *a) { return cons(car(a), car(cdr(a))); }
static obj *p_car(obj *a) { if (!is(car(a), T_PAIR)) error("car: not a pair"); return car(car(a)); }
static obj *p_cdr(obj *a) { if (!is(car(a), T_PAIR)) error("cdr: not a pair"); return cdr(car(a)); }
static obj *p_null(obj *a) { return boolean(car(a) == NULL); }
static obj *p_not(obj *a) { return boolean(car(a) == FALSE_); }

static int equal(obj *x, obj *y)
{
    if (x == y) return 1;
    if (!x || !y || x->tag != y->tag) return 0;
    if (x->tag == T_PAIR) return equal(car(x), car(y)) && equal(cdr(x), cdr(y));
    if (x->tag == T_STRING) return strcmp(x->text, y->text) == 0;
    if (x->tag == T_FIXNUM || x->tag == T_FLONUM) return num(x) == num(y);
    return 0;
}

static obj *p_equal(obj *a) { return boolean(equal(car(a), car(cdr(a)))); }

static obj *p_length(obj *a)
{
    int n = 0;
    for (obj *l = car(a); is(l, T_PAIR); l = cdr(l)) n++;
    return number(n);
}

static obj *p_string_append(obj *a)
{
    size_t n = 0;
    for (obj *l = a; l; l = cdr(l)) { if (!is(car(l), T_STRING)) error("string-append: not a string"); n += strlen(car(l)->text); }
    obj *s = make(T_STRING, n + 1);
    for (obj *l = a; l; l = cdr(l)) strcat(s->text, car(l)->text);
    return s;
}

static obj *p_display(obj *a)
{
    if (is(car(a), T_STRING)) fputs(car(a)->text, stdout); else write_form(car(a), stdout);
    fflush(stdout);
    return NULL;
}

static obj *p_newline(obj *a) { (void)a; return p_display(cons(string("\n"), NULL)); }

static char *slurp(const char *name)
{
    FILE *f = fopen(name, "rb");
    if (!f) error("cannot open file %s", name);
    fseek(f, 0, SEEK_END);
    long n = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *text = calloc(1, n + 1);
    if (fread(text, 1, n, f) != (size_t)n) n = 0;
    fclose(f);
    return text;
}

static obj *p_load_file(obj *a)
{
    if (!is(car(a), T_STRING)) error("load-file: not a file name");
    obj *env = cdr(a) ? car(cdr(a)) : global, *value = NULL;
    reader r = { slurp(car(a)->text) };
    for (skip(&r); *r.s; skip(&r)) value = eval(read_form(&r), env);
    return value;
}

static obj *rpvar(obj *name)
{
    for (obj *l = rpvars; l; l = cdr(l))
        if (car(car(l)) == name) return car(l);
    return NULL;
}

static obj *p_rp_var_define(obj *a)
{
    if (!rpvar(car(a))) rpvars = cons(cons(car(a), car(cdr(a))), rpvars);
    return car(a);
}

static obj *p_rpgetvar(obj *a)
{
    obj *v = rpvar(car(a));
    if (!v) error("rpgetvar: undefined variable %s", car(a) ? car(a)->text : "()");
    return cdr(v);
}

static obj *p_rpsetvar(obj *a)
{
    obj *v = rpvar(car(a));
    if (!v) error("rpsetvar: undefined variable %s", car(a) ? car(a)->text : "()");
    cdr(v) = car(cdr(a));
    return car(a);
}

/* Runs the subr the add-in registered under that name, if it did. */
static void hook(const char *name)
{
    obj *b = binding(global, sym(name));
    if (b && is(cdr(b), T_SUBR)) cdr(b)->u.subr();
}

static obj *p_write_case(obj *a)
{
    if (!is(car(a), T_STRING)) error("write-case: not a file name");
    hook("%act-on-write-case");
    FILE *f = fopen(car(a)->text, "w");
    if (!f) error("write-case: cannot write %s", car(a)->text);
    write_form(rpvars, f);
    fputc('\n', f);
    fclose(f);
    printf("Writing \"%s\"...\nDone.\n", car(a)->text);
    fflush(stdout);
    return TRUE_;
}

static obj *p_read_case(obj *a)
{
    if (!is(car(a), T_STRING)) error("read-case: not a file name");
    reader r = { slurp(car(a)->text) };
    for (obj *l = read_form(&r); l; l = cdr(l)) {
        if (!is(l, T_PAIR) || !is(car(l), T_PAIR)) error("read-case: %s is not a case file", car(a)->text);
        p_rp_var_define(cons(car(car(l)), cons(NULL, NULL)));
        cdr(rpvar(car(car(l)))) = cdr(car(l));
    }
    printf("Reading \"%s\"...\nDone.\n", car(a)->text);
    fflush(stdout);
    hook("%act-on-read-case");
    return TRUE_;
}

static obj *udf_libraries;

static obj *p_open_udf_library(obj *a)
{
    if (!is(car(a), T_STRING)) error("open-udf-library: not a library name");
    char *file = malloc(strlen(car(a)->text) + 12);
    FILE *f = fopen(strcat(strcpy(file, car(a)->text), "/libudf.so"), "rb");
    if (!f) error("open-udf-library: cannot open %s", file);
    fclose(f);
    udf_libraries = cons(car(a), udf_libraries);
    printf("Opening library \"%s\"...\nDone.\n", car(a)->text);
    fflush(stdout);
    return TRUE_;
}

static obj *p_update_user_function_list_cache(obj *a) { (void)a; return udf_libraries; }

/* ---- the text interface: a line of menu commands (a menu path and its arguments) and Scheme expressions ---- */

static const struct { const char *path; const char *procedure; } menu[] = {
    { "file/read-case", "read-case" },
    { "file/write-case", "write-case" },
    { "define/models/energy?", "%set-energy" },
};

static obj *p_set_energy(obj *a) { return p_rpsetvar(cons(sym("models/energy?"), a)); }

static obj *word(reader *r)
{
    skip(r);
    if (*r->s == '"') return read_form(r);
    const char *start = r->s;
    while (*r->s && !strchr(" \t\r\n", *r->s)) r->s++;
    size_t n = r->s - start;
    if ((n == 3 && !strncmp(start, "yes", 3)) || (n == 2 && !strncmp(start, "no", 2))) return boolean(n == 3);
    return string_n(start, n, T_STRING);
}

static obj *p_ti_menu_load_string(obj *a)
{
    if (!is(car(a), T_STRING)) error("ti-menu-load-string: not a string");
    reader r = { car(a)->text };
    for (skip(&r); *r.s; skip(&r)) {
        if (*r.s == '(') { eval(read_form(&r), global); continue; }
        char path[256] = "";
        for (int found = -1; found < 0;) {
            obj *w = word(&r);
            if (!is(w, T_STRING) || !*w->text) { printf("Error: invalid command [%s]\n", path); fflush(stdout); return FALSE_; }
            if (*path) strcat(path, "/");
            strncat(path, w->text + (*w->text == '/'), sizeof path - strlen(path) - 1);
            int prefix = 0;
            for (size_t i = 0; i < sizeof menu / sizeof *menu; i++) {
                if (!strcmp(menu[i].path, path)) found = (int)i;
                else if (!strncmp(menu[i].path, path, strlen(path)) && menu[i].path[strlen(path)] == '/') prefix = 1;
            }
            if (found < 0 && !prefix) { printf("Error: invalid command [%s]\n", path); fflush(stdout); return FALSE_; }
            if (found >= 0) apply(cdr(binding(global, sym(menu[found].procedure))), cons(word(&r), NULL));
        }
    }
    return TRUE_;
}

/* ---- entry points ---- */

static void init(void)
{
    if (global) return;
    TRUE_ = make(T_TRUE, 0);
    FALSE_ = make(T_FALSE, 0);
    global = cons(cons(NULL, NULL), NULL);
    static const struct { const char *name; prim_fn fn; } prims[] = {
        { "+", p_add }, { "-", p_sub }, { "*", p_mul }, { "/", p_div }, { "=", p_eq }, { "<", p_lt }, { ">", p_gt },
        { "list", p_list }, { "cons", p_cons }, { "car", p_car }, { "cdr", p_cdr }, { "null?", p_null },
        { "not", p_not }, { "equal?", p_equal }, { "length", p_length }, { "string-append", p_string_append },
        { "display", p_display }, { "newline", p_newline }, { "load-file", p_load_file },
        { "rp-var-define", p_rp_var_define }, { "rpgetvar", p_rpgetvar }, { "rpsetvar", p_rpsetvar },
        { "read-case", p_read_case }, { "write-case", p_write_case }, { "%set-energy", p_set_energy },
        { "ti-menu-load-string", p_ti_menu_load_string }, { "%open-udf-library", p_open_udf_library },
        { "update-user-function-list-cache", p_update_user_function_list_cache },
    };
    for (size_t i = 0; i < sizeof prims / sizeof *prims; i++) {
        obj *p = make(T_PRIM, 0);
        p->u.prim = prims[i].fn;
        define(global, sym(prims[i].name), p);
    }
    p_rp_var_define(cons(sym("models/energy?"), cons(FALSE_, NULL)));
}

/* Interprets the text's expressions in the global environment; answers the last one's value, #f on an error. */
EXPORT obj *CX_Interpret_String(const char *text)
{
    init();
    jmp_buf here, *outer = on_error;
    obj *volatile value = FALSE_;
    on_error = &here;
    if (!setjmp(here)) {
        reader r = { text };
        obj *last = NULL;
        for (skip(&r); *r.s; skip(&r)) last = eval(read_form(&r), global);
        value = last;
    }
    on_error = outer;
    return value;
}

/* Registers a native function as a Scheme procedure of no arguments (a subr) under the name. */
EXPORT void init_subr(const char *name, int32_t type, subr_fn fn)
{
    init();
    obj *s = make(T_SUBR, 0);
    s->u.subr = fn;
    s->kind = type;
    define(global, sym(name), s);
}

/* The solver's console: a line typed at its prompt (Scheme, or else a line of the text interface), its value printed. */
EXPORT void CX_Console(const char *line)
{
    printf("> %s\n", line);
    char *text = malloc(2 * strlen(line) + 32), *t = text + sprintf(text, "(ti-menu-load-string \"");
    for (const char *c = line; *c; *t++ = *c++) if (*c == '"' || *c == '\\') *t++ = '\\';
    strcpy(t, "\")");
    obj *value = CX_Interpret_String(line[strspn(line, " \t")] == '(' ? line : text);
    free(text);
    write_form(value, stdout);
    putchar('\n');
    fflush(stdout);
}
