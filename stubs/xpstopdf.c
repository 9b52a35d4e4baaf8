/* Stand-in for the commercial xpstopdf conversion SDK: only the calls
   BoardXpsConverter makes, handing the work on to libgxps and cairo. */
#include <stdlib.h>
#include <string.h>
#include <libgxps/gxps.h>
#include <cairo-pdf.h>

static char *input, *output;
static int xdpi = 72, ydpi = 72;

int oakBegin(void)
{
    return 1;
}

int oakSetOption(int nHandle, int nIndex, int nValue1, int nValue2, const char *lpValue1, const char *lpValue2)
{
    if (nIndex == 2101 && nValue1 == 100) { free(output); output = strdup(lpValue1); }
    else if (nIndex == 2102) { free(input); input = strdup(lpValue1); }
    else if (nIndex == 2103) { xdpi = nValue1; ydpi = nValue2; }
    else return 0;
    return 1;
}

int oakExport(int nHandle)
{
    GError *error = NULL;
    GFile *file = g_file_new_for_path(input);
    GXPSFile *xps = gxps_file_new(file, &error);
    GXPSDocument *doc = xps ? gxps_file_get_document(xps, 0, &error) : NULL;
    g_object_unref(file);
    if (!doc) {
        g_clear_error(&error);
        if (xps) g_object_unref(xps);
        return 0;
    }
    cairo_surface_t *surface = cairo_pdf_surface_create(output, 1, 1);
    cairo_surface_set_fallback_resolution(surface, xdpi, ydpi);
    cairo_t *cr = cairo_create(surface);
    for (guint i = 0; i < gxps_document_get_n_pages(doc); i++) {
        GXPSPage *page = gxps_document_get_page(doc, i, &error);
        gdouble width, height, scale = 72.0 / 96; /* XPS units are 1/96 inch, PDF points 1/72 inch. */
        if (!page) break;
        gxps_page_get_size(page, &width, &height);
        cairo_pdf_surface_set_size(surface, width * scale, height * scale);
        cairo_save(cr);
        cairo_scale(cr, scale, scale);
        gxps_page_render(page, cr, &error);
        g_clear_error(&error);
        cairo_restore(cr);
        cairo_show_page(cr);
        g_object_unref(page);
    }
    g_clear_error(&error);
    cairo_destroy(cr);
    cairo_surface_destroy(surface);
    g_object_unref(doc);
    g_object_unref(xps);
    return 1;
}

int oakEnd(int nHandle)
{
    free(input);
    free(output);
    input = output = NULL;
    return 1;
}
