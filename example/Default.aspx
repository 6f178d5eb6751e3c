<%@ Page Language="C#" %>
<%@ Import Namespace="FormEngine" %>
<%@ Register Assembly="FormEngine.Web" Namespace="FormEngine.Web" TagPrefix="fe" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            PdfFormParser parser = new PdfFormParser();
            parser.ReadFields(new FormProperties() { Location = Server.MapPath("~/App_Data/form.pdf") });
            FormFields.FormParser = parser;
        }
    }

    protected void Fill_Click(object sender, EventArgs e)
    {
        FormFields.UpdateFields();
        FormFields.FormParser.GenerateDocument();

        Response.ContentType = "application/pdf";
        Response.AddHeader("Content-Disposition", "attachment; filename=filled.pdf");
        Response.WriteFile(FormFields.FormParser.GeneratedFilePath);
        Response.End();
    }
</script>
<html>
<head><title>FormEngine example</title></head>
<body>
    <form runat="server">
        <fe:FormControl ID="FormFields" runat="server" />
        <asp:Button ID="Fill" runat="server" Text="Fill in the PDF" OnClick="Fill_Click" />
    </form>
</body>
</html>
