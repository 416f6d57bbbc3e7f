<%@ Page Title="分类表" Language="C#" MasterPageFile="Admin.Master" AutoEventWireup="true" CodeBehind="CategoryTable.aspx.cs" Inherits="Helpdesk.Admin.CategoryTable" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:GridView ID="gv_cat1" runat="server" AutoGenerateColumns="false">
        <Columns>
            <asp:BoundField DataField="catname" HeaderText="一级分类" />
            <asp:TemplateField HeaderText="二级 / 三级分类"><ItemTemplate>
                <asp:GridView runat="server" AutoGenerateColumns="false" ShowHeader="false" DataSource='<%# GetCat(Eval("id")) %>'>
                    <Columns>
                        <asp:BoundField DataField="catname" />
                        <asp:TemplateField><ItemTemplate>
                            <asp:GridView runat="server" AutoGenerateColumns="false" ShowHeader="false" DataSource='<%# GetCat(Eval("id")) %>'><Columns><asp:BoundField DataField="catname" /></Columns></asp:GridView>
                        </ItemTemplate></asp:TemplateField>
                    </Columns>
                </asp:GridView>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
