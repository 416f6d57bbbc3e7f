<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>没有权限</title></head>
<body>
    <h3>对不起，您没有权限访问该页面。</h3>
    <p><a href="login.aspx">重新登录</a> | <a href="default.aspx">返回首页</a></p>
</body>
</html>
