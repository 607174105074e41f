<%@ Application Inherits="TestMvcMySqlProject.MvcApplication" Language="C#" %>
