-- Seed: one web user per profile the pages check (in Cydevex; HDPAM's UsuariosWeb shows the same rows), and the
-- dealer the two dealer users belong to, in both catalogs. Password = 'pam' + user id.
-- "Laura Ortiz" is one of the three names ShipmentInformation shows the CapturaTijuana button to.
DO $$
DECLARE s text;
BEGIN
  FOREACH s IN ARRAY ARRAY['cydevex', 'hdpam'] LOOP
    EXECUTE format($q$
      INSERT INTO %1$I.cliente (cliente, numerocliente, razonsocial, grupousuarios, email, transittime)
        VALUES (1, 1001, 'Dealer 1001', '1001', 'dealer1001@pam.example', 3);
    $q$, s);
  END LOOP;
END $$;
INSERT INTO cydevex.usuariosweb (userid, password, nombre, perfil, grupousuarios, dealerno, useremail, bloqueado) VALUES
  ('administrator', 'pamadministrator', 'Admin User', 'administrator', NULL, NULL, 'administrator@pam.example', 'N'),
  ('acounting', 'pamacounting', 'Accounting User', 'acounting', NULL, NULL, 'acounting@pam.example', 'N'),
  ('dealer', 'pamdealer', 'Dealer User', 'dealer', '1001', 1001, 'dealer@pam.example', 'N'),
  ('dealerRequest', 'pamdealerRequest', 'Dealer Request User', 'dealerRequest', '1001', 1001, 'dealerrequest@pam.example', 'N'),
  ('hdm', 'pamhdm', 'HDM User', 'hdm', NULL, NULL, 'hdm@pam.example', 'N'),
  ('hdmc', 'pamhdmc', 'HDMC User', 'hdmc', NULL, NULL, 'hdmc@pam.example', 'N'),
  ('3pl', 'pam3pl', '3PL User', '3pl', NULL, NULL, '3pl@pam.example', 'N'),
  ('asp', 'pamasp', 'ASP User', 'asp', NULL, NULL, 'asp@pam.example', 'N'),
  ('operator', 'pamoperator', 'Laura Ortiz', 'operator', NULL, NULL, 'operator@pam.example', 'N');
