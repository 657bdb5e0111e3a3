/*
 * Stand-in for Windows GDI (gdi32.dll) on Linux: only EnumFontFamiliesExW, the one
 * function char_lattice_singlestylelist.init calls. Mono maps gdi32.dll to the
 * libgdi32.so built from this file (see App.config). It lists the installed font
 * families with fontconfig and calls the callback once for each charset a family
 * covers: ANSI_CHARSET for "en", GB2312_CHARSET for "zh-cn", CHINESEBIG5_CHARSET
 * for "zh-tw". The structs are laid out as Mono marshals the C# LogFont and
 * EnumLogFontEx on Linux: strings UTF-8, each ByValTStr LF_FACESIZE bytes.
 */
#include <string.h>
#include <fontconfig/fontconfig.h>

#define LF_FACESIZE 32
#define TRUETYPE_FONTTYPE 4

typedef struct {
    int lfHeight, lfWidth, lfEscapement, lfOrientation, lfWeight;
    unsigned char lfItalic, lfUnderline, lfStrikeOut, lfCharSet;
    unsigned char lfOutPrecision, lfClipPrecision, lfQuality, lfPitchAndFamily;
    char lfFaceName[LF_FACESIZE];
} LOGFONT;

typedef struct {
    LOGFONT elfLogFont;
    char elfFullName[LF_FACESIZE];
    char elfStyle[LF_FACESIZE];
    char elfScript[LF_FACESIZE];
} ENUMLOGFONTEX;

typedef int (*FONTENUMPROC)(ENUMLOGFONTEX *lpelfe, void *lpntme, int FontType, long lParam);

static const struct { const char *lang; unsigned char charset; const char *script; } charsets[] = {
    { "en", 0, "Western" },
    { "zh-cn", 134, "CHINESE_GB2312" },
    { "zh-tw", 136, "CHINESE_BIG5" },
};

/* 字体族 family 是否覆盖 lang（FcLangEqual） */
static int covers(FcPattern *pattern, const char *family, const char *lang)
{
    FcChar8 *name;
    FcLangSet *langs;
    return FcPatternGetString(pattern, FC_FAMILY, 0, &name) == FcResultMatch
        && strcmp((const char *)name, family) == 0
        && FcPatternGetLangSet(pattern, FC_LANG, 0, &langs) == FcResultMatch
        && FcLangSetHasLang(langs, (const FcChar8 *)lang) == FcLangEqual;
}

int EnumFontFamiliesExW(void *hdc, LOGFONT *lpLogfont, FONTENUMPROC lpProc, long lParam, unsigned int dwFlags)
{
    int result = 1;
    FcPattern *all = FcPatternCreate();
    FcObjectSet *objects = FcObjectSetBuild(FC_FAMILY, FC_LANG, (char *)0);
    FcFontSet *fonts = FcFontList(0, all, objects);
    for (int i = 0; fonts && i < fonts->nfont && result; i++) {
        FcChar8 *family;
        if (FcPatternGetString(fonts->fonts[i], FC_FAMILY, 0, &family) != FcResultMatch)
            continue;
        for (size_t c = 0; c < sizeof charsets / sizeof charsets[0] && result; c++) {
            int seen = 0;
            for (int j = 0; j < i && !seen; j++)
                seen = covers(fonts->fonts[j], (const char *)family, charsets[c].lang);
            if (seen || !covers(fonts->fonts[i], (const char *)family, charsets[c].lang))
                continue;
            ENUMLOGFONTEX elf;
            memset(&elf, 0, sizeof elf);
            elf.elfLogFont.lfCharSet = charsets[c].charset;
            elf.elfLogFont.lfWeight = 400;
            strncpy(elf.elfLogFont.lfFaceName, (const char *)family, LF_FACESIZE - 1);
            strncpy(elf.elfFullName, (const char *)family, LF_FACESIZE - 1);
            strncpy(elf.elfStyle, "Regular", LF_FACESIZE - 1);
            strncpy(elf.elfScript, charsets[c].script, LF_FACESIZE - 1);
            result = lpProc(&elf, 0, TRUETYPE_FONTTYPE, lParam);
        }
    }
    if (fonts)
        FcFontSetDestroy(fonts);
    FcObjectSetDestroy(objects);
    FcPatternDestroy(all);
    return result;
}
