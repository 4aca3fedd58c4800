<%@ Application Inherits="Sample.Global" %>
