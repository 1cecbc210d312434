<%@ Page Language="C#" Inherits="FCKEditorSimpleNet.Web.MyImageUploadHandler.Default" %>
